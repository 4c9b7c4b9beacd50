namespace StockDemo
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.button1 = new System.Windows.Forms.Button();
            this.nextGrid1 = new WelroNix.NextGrid();
            this.nxTextColumn1 = new WelroNix.nxTextColumn();
            this.nxReportGridView1 = new WelroNix.nxReportGridView();
            this.nxSparkLineColumn1 = new WelroNix.nxSparkLineColumn();
            this.nxSparkLineColumn2 = new WelroNix.nxSparkLineColumn();
            this.nxSlide1 = new WelroNix.nxSlide();
            this.nxSlidesGridView1 = new WelroNix.nxSlidesGridView();
            this.nxHistogramColumn4 = new WelroNix.nxHistogramColumn();
            this.button2 = new System.Windows.Forms.Button();
            this.nxListGridView1 = new WelroNix.nxListGridView();
            ((System.ComponentModel.ISupportInitialize)(this.nextGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(123, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Load S&P 500 List";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // nextGrid1
            // 
            this.nextGrid1.Columns.AddRange(new WelroNix.nxUserColumn[] {
            this.nxTextColumn1,
            this.nxSparkLineColumn1,
            this.nxSparkLineColumn2});
            this.nextGrid1.Location = new System.Drawing.Point(12, 41);
            this.nextGrid1.Name = "nextGrid1";
            this.nextGrid1.Rows.DefaultSize = 30;
            this.nextGrid1.Size = new System.Drawing.Size(711, 616);
            this.nextGrid1.TabIndex = 1;
            this.nextGrid1.View = this.nxReportGridView1;
            // 
            // nxTextColumn1
            // 
            this.nxTextColumn1.Header.Text = "Column1";
            this.nxTextColumn1.ColumnName = "nxTextColumn1";
            this.nxTextColumn1.UpdateImmediate = true;
            // 
            // nxReportGridView1
            // 
            this.nxReportGridView1.GridLinesStyle = WelroNix.nxGridLinesStyle.Normal;
            this.nxReportGridView1.Rows.DefaultSize = 30;
            // 
            // nxSparkLineColumn1
            // 
            this.nxSparkLineColumn1.Header.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.nxSparkLineColumn1.ColumnName = "nxSparkLineColumn1";
            this.nxSparkLineColumn1.SparkLines.Add(this.nxSlide1);
            this.nxSparkLineColumn1.UpdateImmediate = true;
            this.nxSparkLineColumn1.Width = 125;
            // 
            // nxSparkLineColumn2
            // 
            this.nxSparkLineColumn2.Header.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.nxSparkLineColumn2.ColumnName = "nxSparkLineColumn2";
            this.nxSparkLineColumn2.SparkLines.Add(this.nxHistogramColumn4);
            this.nxSparkLineColumn2.UpdateImmediate = true;
            this.nxSparkLineColumn2.Width = 125;
            // 
            // nxSlide1
            // 
            this.nxSlide1.View = this.nxSlidesGridView1;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(164, 12);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(116, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "Show gridlines";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // nxListGridView1
            // 
            this.nxListGridView1.GridLinesStyle = WelroNix.nxGridLinesStyle.Normal;
            this.nxListGridView1.RowHeight = 30;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(735, 669);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.nextGrid1);
            this.Controls.Add(this.button1);
            this.Font = new System.Drawing.Font("Arial", 8.25F);
            this.Name = "Form1";
            this.Text = "Stocks Demo";
            ((System.ComponentModel.ISupportInitialize)(this.nextGrid1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private WelroNix.NextGrid nextGrid1;
        private WelroNix.nxTextColumn nxTextColumn1;
        private WelroNix.nxReportGridView nxReportGridView1;
        private WelroNix.nxSparkLineColumn nxSparkLineColumn1;
        private WelroNix.nxSparkLineColumn nxSparkLineColumn2;
        private WelroNix.nxSlide nxSlide1;
        private WelroNix.nxSlidesGridView nxSlidesGridView1;
        private WelroNix.nxHistogramColumn nxHistogramColumn4;
        private System.Windows.Forms.Button button2;
        private WelroNix.nxListGridView nxListGridView1;



    }
}
