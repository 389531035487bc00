namespace di_Profile_Admin.Forms
{
    partial class frmProcess
    {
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

        private void InitializeComponent()
        {
            this.lstFile = new DevInfo.UC.DI_UCRTLControl.RTLListView();
            this.col_location = new System.Windows.Forms.ColumnHeader();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.BasePnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // BasePnlMain
            // 
            this.BasePnlMain.Controls.Add(this.lstFile);            
            // 
            // lstFile
            // 
            this.lstFile.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lstFile.AllowDrop = true;
            this.lstFile.AutoArrange = false;
            this.lstFile.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstFile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.col_location});
            this.lstFile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lstFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstFile.GridLines = true;
            this.lstFile.Location = new System.Drawing.Point(0, 0);
            this.lstFile.Name = "lstFile";
            this.lstFile.Size = new System.Drawing.Size(752, 360);
            this.lstFile.TabIndex = 29;
            this.lstFile.UseCompatibleStateImageBehavior = false;
            this.lstFile.View = System.Windows.Forms.View.Details;
            // 
            // col_location
            // 
            this.col_location.Text = "#Location";
            this.col_location.Width = 740;
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.Tag = "Select output path";
            // 
            // frmProcess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(752, 480);
            this.Name = "frmProcess";
            this.Text = "frmProcess";
            this.Load += new System.EventHandler(this.frmProcess_Load);
            this.DAFormCancelClicked += new DevInfo.Lib.DI_LibWizForm.WizForm.DAFormCancelClickedEventHandler(this.frmProcess_DAFormCancelClicked);
            this.Activated += new System.EventHandler(this.frmProcess_Activated);
            this.DAFormFinishClicked += new DevInfo.Lib.DI_LibWizForm.WizForm.DAFormFinishClickedEventHandler(this.frmProcess_DAFormFinishClicked);
            this.DAFormPreviousClicked += new DevInfo.Lib.DI_LibWizForm.WizForm.DAFormPreviousClickedEventHandler(this.frmProcess_DAFormPreviousClicked);
            this.BasePnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        internal DevInfo.UC.DI_UCRTLControl.RTLListView lstFile;
        internal System.Windows.Forms.ColumnHeader col_location;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    }
}
