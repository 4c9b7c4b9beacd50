/*
 * Displays cells of a histogram column. HistogramColumn casts the view's Column to
 * InxHistogramColumm. Painting, key and mouse down/move/up handlers have empty bodies, and the
 * value and maximum helpers return -1. Leaving the cell deactivates the tooltip when one exists.
 */
#region Using Directives


using System;

using System.Windows.Forms;
using System.Drawing;

#endregion

namespace WelroNix {
	public class nxHistogramColumnView: nxColumnView, InxColumnInteractive, InxInteractive {

		#region Properties

        private ToolTip FHistogramToolTip;

        /// <summary>
        /// Throws InvalidCastException if the column does not implement InxHistogramColumm.
        /// </summary>
        private InxHistogramColumm HistogramColumn
        {
            get { return (InxHistogramColumm)Column; }
        }

		#endregion

		#region Methods

        protected override void OnPaintContent(System.Windows.Forms.PaintEventArgs e, System.Drawing.Color foreColor)
        {
        }

		protected double GetValueAtPos(Point location) {
			return -1;
		}

		void DrawHistogram(Graphics Graphics, object value, Color TextColor) {
		}

        double FindMaxValue(double[] histogram)
		{
            return -1;
        }

        double MaxValue(double[] histogram)
        {
            return -1;
        }

        public void OnKeyDown(KeyEventArgs e)
        {
        }

        public void OnKeyPress(KeyPressEventArgs e)
        {
        }

		public override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
		}

		public virtual void OnMouseMove(MouseEventArgs e)
		{
		}

		public override void OnMouseUp(MouseEventArgs e)
        {
        }

		public override void OnMouseLeave(EventArgs e)
		{
			// The tooltip field is only read here, so the null check guards the Active change.
			if (FHistogramToolTip != null)
				FHistogramToolTip.Active = false;
		}

		#endregion
	}
}
