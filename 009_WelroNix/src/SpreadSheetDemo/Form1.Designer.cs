namespace SpreadSheetDemo
{
    partial class Form1
    {
        private WelroNix.NextGrid nextGrid1;
        private System.Windows.Forms.Button button1;
        private WelroNix.nxNumberColumn nxNumberColumn1;
        private WelroNix.nxReportGridView nxReportGridView1;
        private WelroNix.nxFormulaColumn nxFormulaColumn2;
        private WelroNix.nxTextColumn nxTextColumn1;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;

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
            this.nextGrid1 = new WelroNix.NextGrid();
            this.nxNumberColumn1 = new WelroNix.nxNumberColumn();
            this.nxFormulaColumn2 = new WelroNix.nxFormulaColumn();
            this.nxTextColumn1 = new WelroNix.nxTextColumn();
            this.nxReportGridView1 = new WelroNix.nxReportGridView();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // nextGrid1
            // 
            this.nextGrid1.Columns.AddRange(new WelroNix.nxUserColumn[] {
            this.nxNumberColumn1,
            this.nxFormulaColumn2,
            this.nxTextColumn1});
            this.nextGrid1.Location = new System.Drawing.Point(12, 41);
            this.nextGrid1.Name = "nextGrid1";
            this.nextGrid1.Size = new System.Drawing.Size(400, 250);
            this.nextGrid1.TabIndex = 2;
            this.nextGrid1.View = this.nxReportGridView1;
            // 
            // nxNumberColumn1
            // 
            this.nxNumberColumn1.Editing = true;
            this.nxNumberColumn1.Header.Text = "Number";
            this.nxNumberColumn1.Inserting = true;
            this.nxNumberColumn1.Width = 120;
            // 
            // nxFormulaColumn2
            // 
            this.nxFormulaColumn2.Header.Text = "Formula";
            this.nxFormulaColumn2.Parser.Formula = "Sum(\"r1c1:r1000c1\")";
            this.nxFormulaColumn2.Width = 120;
            // 
            // nxTextColumn1
            // 
            this.nxTextColumn1.Editing = true;
            this.nxTextColumn1.Header.Text = "Text";
            this.nxTextColumn1.Width = 120;
            // 
            // nxReportGridView1
            // 
            this.nxReportGridView1.ShowInsertRow = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(100, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "label1";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 303);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.nextGrid1);
            this.Name = "Form1";
            this.Text = "SpreadSheet Demo";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
