using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace CurrencyDemo
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (nextGrid1.Sheet != null)
            {
                // Clearing Evaluated on row 0, columns 0 to 2, of both sheets marks those cells to
                // be evaluated again. The report sheet is reached through its first band, so Bands
                // must hold at least one entry.
                nextGrid1.Sheet.Cells[0, 0].Evaluated = false;
                nextGrid1.Sheet.Cells[0, 1].Evaluated = false;
                nextGrid1.Sheet.Cells[0, 2].Evaluated = false;

                nxReportGridView1.Report.Bands[0].Sheet.Cells[0, 0].Evaluated = false;
                nxReportGridView1.Report.Bands[0].Sheet.Cells[0, 1].Evaluated = false;
                nxReportGridView1.Report.Bands[0].Sheet.Cells[0, 2].Evaluated = false;
            }
        }

        private object nextGrid1_GetCellValue(object sender, WelroNix.nxCellEventArgs e, object value)
        {
            // The value is converted only while the check box is ticked; otherwise it passes
            // through unchanged.
            if ((e.Column == nxReportGridView1.Columns[0]) && (checkBox1.Checked == true))
            {
                double curAmount = Convert.ToDouble(value);
                // Convert to Usd and format the returned string bigger and bolder.
                return "<font name=arial size=\"10\"><b>" + (curAmount * 1.25).ToString("$#.00;(#.00);\"-\"") + "</b></font>";
            }
            else
                return value;
        }

        /// <summary>
        /// Odd row indexes get a yellow back and blue text. Other rows are left as they are, so
        /// they keep the grid's own colouring.
        /// </summary>
        private void nxReportGridView1_GetCellColor(object sender, WelroNix.nxCellColorEventArgs e)
        {
            // Place your logic here to check the data 
            // and then set the colors accordingly. 

            // In this example, we want to paint odd number rows yellow
            if (e.RowIndex % 2 != 0)
            {
                e.BackColor = System.Drawing.Color.Yellow;
                e.ForeColor = System.Drawing.Color.Blue;
                e.Handled = true;
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Nothing is refreshed when the box is unticked.
            if ((nextGrid1.Sheet != null) && (checkBox1.Checked == true))
            {
                nextGrid1.Sheet.Cells[0, 0].Evaluated = false;
                nextGrid1.Sheet.Cells[0, 1].Evaluated = false;
                nextGrid1.Sheet.Cells[0, 2].Evaluated = false;

                // The flags are cleared before Refresh so that the redraw sees cells that are due
                // for evaluation.
                nextGrid1.Sheet.Refresh();

                nxReportGridView1.Report.Bands[0].Sheet.Cells[0, 0].Evaluated = false;
                nxReportGridView1.Report.Bands[0].Sheet.Cells[0, 1].Evaluated = false;
                nxReportGridView1.Report.Bands[0].Sheet.Cells[0, 2].Evaluated = false;

                nxReportGridView1.Report.Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.nextGrid1 = new WelroNix.NextGrid();
            this.nxTextColumn1 = new WelroNix.nxTextColumn();
            this.nxTextColumn2 = new WelroNix.nxTextColumn();
            this.nxNumberColumn1 = new WelroNix.nxNumberColumn();
            this.button1 = new System.Windows.Forms.Button();
            this.nxReportGridView1 = new WelroNix.nxReportGridView();
            this.nxDateColumn1 = new WelroNix.nxDateColumn();
            this.nxDateColumn2 = new WelroNix.nxDateColumn();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.nextGrid1.ReportView.BeginInit();
            this.nxReportGridView1.BeginInit();
            this.SuspendLayout();
            // 
            // nextGrid1
            // 
            this.nextGrid1.AlternatingRowColor = System.Drawing.Color.Honeydew;
            this.nextGrid1.AntiAliasingText = true;
            this.nextGrid1.Columns.AddRange(new WelroNix.nxTextColumn[] {
            this.nxTextColumn1,
            this.nxTextColumn2,
            this.nxNumberColumn1});
            this.nextGrid1.Location = new System.Drawing.Point(12, 51);
            this.nextGrid1.ReportView.Bands = resources.GetString("resource.Bands");
            this.nextGrid1.ReportView.CellView = this.nextGrid1;
            this.nextGrid1.ReportView.Columns.AddRange(new WelroNix.nxColumnView[] {
            this.nxTextColumn1,
            this.nxTextColumn2,
            this.nxNumberColumn1});
            this.nextGrid1.ReportView.Groups.AddRange(new WelroNix.nxGroupingColumn[] {
            this.nxDateColumn1,
            this.nxDateColumn2});
            this.nextGrid1.ReportView.Parameters = null;
            this.nextGrid1.ReportView.RootReportBand = null;
            this.nextGrid1.ReportView.ShowHeader = false;
            this.nextGrid1.Size = new System.Drawing.Size(336, 216);
            this.nextGrid1.TabIndex = 1;
            this.nextGrid1.GetCellValue += new WelroNix.nxCellValueEventHandler(this.nextGrid1_GetCellValue);
            // 
            // nxTextColumn1
            // 
            this.nxTextColumn1.AllowUserResize = true;
            this.nxTextColumn1.AutoWidth = false;
            this.nxTextColumn1.Column.Name = "";
            this.nxTextColumn1.Column.Width = 120;
            this.nxTextColumn1.Font = null;
            this.nxTextColumn1.ForeColor = System.Drawing.Color.Empty;
            this.nxTextColumn1.Header.Name = "";
            this.nxTextColumn1.HeaderText = "Number";
            this.nxTextColumn1.Name = "";
            this.nxTextColumn1.Width = 120;
            this.nxTextColumn1.Window.Name = "";
            this.nxTextColumn1.Window.Width = 120;
            // 
            // nxTextColumn2
            // 
            this.nxTextColumn2.AllowUserResize = true;
            this.nxTextColumn2.AutoWidth = false;
            this.nxTextColumn2.Column.Name = "";
            this.nxTextColumn2.Column.Width = 120;
            this.nxTextColumn2.Font = null;
            this.nxTextColumn2.ForeColor = System.Drawing.Color.Empty;
            this.nxTextColumn2.Header.Name = "";
            this.nxTextColumn2.HeaderText = "String";
            this.nxTextColumn2.Name = "";
            this.nxTextColumn2.Width = 120;
            this.nxTextColumn2.Window.Name = "";
            this.nxTextColumn2.Window.Width = 120;
            // 
            // nxNumberColumn1
            // 
            this.nxNumberColumn1.AllowUserResize = true;
            this.nxNumberColumn1.AutoWidth = false;
            this.nxNumberColumn1.Column.Name = "";
            this.nxNumberColumn1.Column.Width = 120;
            this.nxNumberColumn1.DefaultFormatString = "";
            this.nxNumberColumn1.Font = null;
            this.nxNumberColumn1.ForeColor = System.Drawing.Color.Empty;
            this.nxNumberColumn1.Format.AlignContent = System.Drawing.ContentAlignment.MiddleRight;
            this.nxNumberColumn1.Format.Name = "";
            this.nxNumberColumn1.Header.Name = "";
            this.nxNumberColumn1.HeaderText = "Currency";
            this.nxNumberColumn1.Name = "";
            this.nxNumberColumn1.Width = 120;
            this.nxNumberColumn1.Window.Name = "";
            this.nxNumberColumn1.Window.Width = 120;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(396, 221);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(104, 24);
            this.button1.TabIndex = 2;
            this.button1.Text = "Refresh Sheets";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // nxReportGridView1
            // 
            this.nxReportGridView1.AlternateRowColor = System.Drawing.Color.Honeydew;
            this.nxReportGridView1.AlternatingRowColor = System.Drawing.Color.Empty;
            this.nxReportGridView1.Bands.ContainerBeginText = null;
            this.nxReportGridView1.Bands.ContainerEndText = null;
            this.nxReportGridView1.Bands.DetailBeginText = null;
            this.nxReportGridView1.Bands.DetailEndText = null;
            this.nxReportGridView1.Bands.FooterBeginText = null;
            this.nxReportGridView1.Bands.FooterEndText = null;
            this.nxReportGridView1.Bands.HeaderBeginText = "";
            this.nxReportGridView1.Bands.HeaderEndText = null;
            this.nxReportGridView1.Bands.ItemBeginText = null;
            this.nxReportGridView1.Bands.ItemEndText = null;
            this.nxReportGridView1.Bands.SubFooterBeginText = null;
            this.nxReportGridView1.Bands.SubFooterEndText = null;
            this.nxReportGridView1.Bands.SubHeaderBeginText = null;
            this.nxReportGridView1.Bands.SubHeaderEndText = null;
            this.nxReportGridView1.CellBorderColor = System.Drawing.Color.LightGray;
            this.nxReportGridView1.Groups.AddRange(new WelroNix.nxGroupingColumn[] {
            this.nxDateColumn1,
            this.nxDateColumn2});
            this.nxReportGridView1.Location = new System.Drawing.Point(364, 51);
            this.nxReportGridView1.Name = "nxReportGridView1";
            this.nxReportGridView1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.nxReportGridView1.OutlineColor = System.Drawing.Color.Empty;
            this.nxReportGridView1.Parameters = null;
            this.nxReportGridView1.Printer = null;
            this.nxReportGridView1.PrinterSettings = null;
            this.nxReportGridView1.Sort = null;
            this.nxReportGridView1.Size = new System.Drawing.Size(336, 132);
            this.nxReportGridView1.TabIndex = 2;
            this.nxReportGridView1.View = null;
            this.nxReportGridView1.GetCellColor += new WelroNix.nxCellColorEventHandler(this.nxReportGridView1_GetCellColor);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(12, 24);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(117, 19);
            this.checkBox1.TabIndex = 3;
            this.checkBox1.Text = "Convert to USD";
            this.checkBox1.UseVisualStyleBackColor = false;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(712, 294);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.nxReportGridView1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.nextGrid1);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WelroNix \'Currency\' Demo";
            this.nextGrid1.ReportView.EndInit();
            this.nxReportGridView1.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
