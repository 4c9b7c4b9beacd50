/*
 * View for virtual columns that sizes cells from line height alone, without measuring cell text,
 * and paints a placeholder when the value is null.
 */
namespace WelroNix
{
    using System.Drawing;
    using System.Windows.Forms;

    public class nxVirtualColumnView : nxColumnView
    {
        public override Size GetBestSize( Graphics graphics )
        {
            SizeF sizeF = graphics.MeasureString( " ", FFont );
            // In size-style rows a span of 0 gives no height, and any other span gives that many
            // truncated line heights plus one pixel; every other row gets a single line.
            if( Row.RowStyle == nxRowStyle.Size )
            {
                if( Row.RowSpan == 0 )
                    return new Size( 0, 0 );
                else if( Row.RowSpan == 1 )
                    return new Size( 0, ( int ) sizeF.Height + 1 );
                else
                    return new Size( 0, ( int ) sizeF.Height * Row.RowSpan + 1 );
            }
            return new Size( 0, ( int ) sizeF.Height + 1 );
        }

        protected override void OnPaintContent( PaintEventArgs e, Color foreColor )
        {
            // Null values draw the placeholder through OnPaintEmptyContent; all other values go to
            // the base, which itself skips button states.
            if( Value is nxButtonState )
                base.OnPaintContent( e, foreColor );
            else if( Value == null )
                OnPaintEmptyContent( e );
            else
                base.OnPaintContent( e, foreColor );
        } // OnPaintContent;
    }
}
