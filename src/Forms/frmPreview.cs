/*
 * Shows the workbook at FileNameWPath read-only in an Excel control that fills the form. The file
 * is handed to the control only when the form loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevInfo.UC.DI_UCExcelControl;

namespace di_Profile_Admin.Forms
{
    /// <summary>
    /// Shows the workbook FileNameWPath read-only.
    /// </summary>
    public class frmPreview : Form
    {
        private ExcelControl excelControl1 = new ExcelControl();

        /// <summary>
        /// Must be set before the form is shown; a change made after the form loads is not picked
        /// up.
        /// </summary>
        public string FileNameWPath { get; set; }

        public frmPreview()
        {
            this.Text = "Preview";
            this.ClientSize = new Size(800, 560);
            this.StartPosition = FormStartPosition.CenterParent;
            this.excelControl1.Dock = DockStyle.Fill;
            this.Controls.Add(this.excelControl1);
            this.Load += new EventHandler(this.frmPreview_Load);
        }

        private void frmPreview_Load(object sender, EventArgs e)
        {
            this.excelControl1.IsReadOnly = true;
            this.excelControl1.ExcelFileName = this.FileNameWPath;
        }
    }
}
