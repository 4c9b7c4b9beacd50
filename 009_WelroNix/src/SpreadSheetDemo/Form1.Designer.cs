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
    }
}
