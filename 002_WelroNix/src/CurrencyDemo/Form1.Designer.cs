namespace CurrencyDemo
{
    partial class Form1
    {
        private WelroNix.NextGrid nextGrid1;
        private System.Windows.Forms.Button button1;
        private WelroNix.nxTextColumn nxTextColumn1;
        private WelroNix.nxTextColumn nxTextColumn2;
        private WelroNix.nxNumberColumn nxNumberColumn1;
        private WelroNix.NextGrid nxReportGridView1;
        private WelroNix.nxDateColumn nxDateColumn1;
        private WelroNix.nxDateColumn nxDateColumn2;
        private WelroNix.nxTextColumn nxTextColumn3;
        private System.Windows.Forms.CheckBox checkBox1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
