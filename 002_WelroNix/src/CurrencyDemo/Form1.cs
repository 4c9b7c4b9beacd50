/*
 * Fills two grids with six sample rows each and wires them to handlers. One handler turns the
 * cells where e.X is 0 into bold dollar strings while the check box is ticked. The other colors
 * the report grid's odd rows. The button and the check box both clear Evaluated on the first three
 * cells of row 0 in each grid and then call Refresh on the sheets. Dispose releases the designer's
 * component container before handing off to the base form.
 */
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
            // The rows the grids show: amounts in the first, orders with their dates in the report.
            for (int i = 1; i <= 6; i++)
            {
                // Row i holds i*100.0, a label and i*12.5; for i = 3 that is 300.0, "Item 3" and
                // 37.5.
                nextGrid1.Rows.Add(i * 100.0, "Item " + i, i * 12.5);
                // The second date is three days after the first; with i at most 6 the day stays
                // between 4 and 9, a valid day of the month.
                nxReportGridView1.Rows.Add("Order " + i, new DateTime(2024, 1, i), new DateTime(2024, 1, i + 3));
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Nothing happens while nextGrid1 has no sheet.
            if (nextGrid1.Sheet != null)
            {
                // Clearing Evaluated on row 0, columns 0 to 2, of both sheets marks those cells to
                // be evaluated again; refreshing the sheets then evaluates them.
                nextGrid1.Sheet.Cells[0, 0].Evaluated = false;
                nextGrid1.Sheet.Cells[0, 1].Evaluated = false;
                nextGrid1.Sheet.Cells[0, 2].Evaluated = false;

                nxReportGridView1.Sheet.Cells[0, 0].Evaluated = false;
                nxReportGridView1.Sheet.Cells[0, 1].Evaluated = false;
                nxReportGridView1.Sheet.Cells[0, 2].Evaluated = false;

                nextGrid1.Sheet.Refresh();
                nxReportGridView1.Sheet.Refresh();
            }
        }

        private object nextGrid1_GetCellValue(object sender, WelroNix.nxCellEventArgs e, object value)
        {
            // The value is converted only while the check box is ticked; otherwise it passes
            // through unchanged. checkBox1_CheckedChanged repaints the grid either way.
            if ((e.X == 0) && (checkBox1.Checked == true))
            {
                double curAmount = Convert.ToDouble(value);
                // Convert to Usd and format the returned string bigger and bolder.
                return "<font name=arial size=\"10\"><b>" + (curAmount * 1.25).ToString("$#.00;(#.00);\"-\"") + "</b></font>";
            }
            else
                return value;
        }

        /// <summary>
        /// The handler only changes colors; for even rows e keeps the colors it arrived with, so of
        /// rows 0 to 5 only 1, 3 and 5 turn yellow with blue text.
        /// </summary>
        private void nxReportGridView1_GetCellColor(object sender, WelroNix.nxCellColorEventArgs e)
        {
            // Place your logic here to check the data 
            // and then set the colors accordingly. 

            // In this example, we want to paint odd number rows yellow
            if (e.Y % 2 != 0)
            {
                e.BackColor = System.Drawing.Color.Yellow;
                e.ForeColor = System.Drawing.Color.Blue;
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Ticked or unticked, the grids are refreshed, so the first column shows the dollars
            // or the amounts at once.
            if (nextGrid1.Sheet != null)
            {
                nextGrid1.Sheet.Cells[0, 0].Evaluated = false;
                nextGrid1.Sheet.Cells[0, 1].Evaluated = false;
                nextGrid1.Sheet.Cells[0, 2].Evaluated = false;

                // Unlike button1_Click, nextGrid1 is refreshed before the report grid's flags are
                // cleared.
                nextGrid1.Sheet.Refresh();

                nxReportGridView1.Sheet.Cells[0, 0].Evaluated = false;
                nxReportGridView1.Sheet.Cells[0, 1].Evaluated = false;
                nxReportGridView1.Sheet.Cells[0, 2].Evaluated = false;

                nxReportGridView1.Sheet.Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose and only when it was created;
            // base.Dispose runs in every case.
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
            this.nxReportGridView1 = new WelroNix.NextGrid();
            this.nxDateColumn1 = new WelroNix.nxDateColumn();
            this.nxDateColumn2 = new WelroNix.nxDateColumn();
            this.nxTextColumn3 = new WelroNix.nxTextColumn();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.nextGrid1.BeginUpdate();
            this.nxReportGridView1.BeginUpdate();
            this.SuspendLayout();
            // 
            // nextGrid1
            // 
            this.nextGrid1.AlternatingRowColor = System.Drawing.Color.Honeydew;
            this.nextGrid1.AntiAliasingText = true;
            this.nextGrid1.Columns.AddRange(new WelroNix.nxUserColumn[] {
            this.nxTextColumn1,
            this.nxTextColumn2,
            this.nxNumberColumn1});
            this.nextGrid1.Location = new System.Drawing.Point(12, 51);
            this.nextGrid1.ReportView.Bands = resources.GetString("resource.Bands");
            this.nextGrid1.View = this.nextGrid1.ReportView;
            this.nextGrid1.ReportView.ShowHeader = false;
            this.nextGrid1.Size = new System.Drawing.Size(336, 216);
            this.nextGrid1.TabIndex = 1;
            this.nextGrid1.GetCellValue += new WelroNix.nxGetCellValueEvent(this.nextGrid1_GetCellValue);
            // 
            // nxTextColumn1
            // 
            this.nxTextColumn1.Resizeable = true;
            this.nxTextColumn1.AutoSize = false;
            this.nxTextColumn1.Font = null;
            this.nxTextColumn1.ForeColor = System.Drawing.Color.Empty;
            this.nxTextColumn1.Header.Text = "Number";
            this.nxTextColumn1.Width = 120;
            // 
            // nxTextColumn2
            // 
            this.nxTextColumn2.Resizeable = true;
            this.nxTextColumn2.AutoSize = false;
            this.nxTextColumn2.Font = null;
            this.nxTextColumn2.ForeColor = System.Drawing.Color.Empty;
            this.nxTextColumn2.Header.Text = "String";
            this.nxTextColumn2.Width = 120;
            // 
            // nxNumberColumn1
            // 
            this.nxNumberColumn1.Resizeable = true;
            this.nxNumberColumn1.AutoSize = false;
            this.nxNumberColumn1.Format = "";
            this.nxNumberColumn1.Font = null;
            this.nxNumberColumn1.ForeColor = System.Drawing.Color.Empty;
            this.nxNumberColumn1.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.nxNumberColumn1.Header.Text = "Currency";
            this.nxNumberColumn1.Width = 120;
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
            this.nxReportGridView1.AlternatingRowColor = System.Drawing.Color.Empty;
            this.nxReportGridView1.GridLinesColor = System.Drawing.Color.LightGray;
            this.nxReportGridView1.Columns.AddRange(new WelroNix.nxUserColumn[] {
            this.nxTextColumn3,
            this.nxDateColumn1,
            this.nxDateColumn2});
            this.nxReportGridView1.Location = new System.Drawing.Point(364, 51);
            this.nxReportGridView1.Name = "nxReportGridView1";
            this.nxReportGridView1.Size = new System.Drawing.Size(336, 132);
            this.nxReportGridView1.TabIndex = 2;
            this.nxReportGridView1.View.GetCellColor += new WelroNix.nxGetCellColorEvent(this.nxReportGridView1_GetCellColor);
            // 
            // nxTextColumn3
            // 
            this.nxTextColumn3.Header.Text = "Order";
            this.nxTextColumn3.Width = 70;
            // 
            // nxDateColumn1
            // 
            this.nxDateColumn1.Header.Text = "Ordered";
            this.nxDateColumn1.Width = 125;
            // 
            // nxDateColumn2
            // 
            this.nxDateColumn2.Header.Text = "Delivered";
            this.nxDateColumn2.Width = 125;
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
            this.nextGrid1.EndUpdate();
            this.nxReportGridView1.EndUpdate();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
