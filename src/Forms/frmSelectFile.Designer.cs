namespace di_Profile_Admin.Forms
{
    partial class frmSelectFile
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectFile));
            this.fileSelectionControl1 = new DevInfo.UC.DI_UCFileSelectionControl.FileSelectionControl();
            this.BasePnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // BasePnlMain
            // 
            this.BasePnlMain.Controls.Add(this.fileSelectionControl1);
            // 
            // fileSelectionControl1
            // 
            this.fileSelectionControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileSelectionControl1.FileSelectionTypes = ((System.Collections.Generic.Dictionary<DevInfo.Lib.DI_LibBAL.Utility.MRU.MRUKey, DevInfo.UC.DI_UCFileSelectionControl.DIFileInfo>)(resources.GetObject("fileSelectionControl1.FileSelectionTypes")));
            this.fileSelectionControl1.Location = new System.Drawing.Point(0, 0);
            this.fileSelectionControl1.Name = "fileSelectionControl1";
            this.fileSelectionControl1.ShowRegistryOption = false;
            this.fileSelectionControl1.Size = new System.Drawing.Size(752, 360);
            this.fileSelectionControl1.TabIndex = 1;
            // 
            // frmSelectFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(752, 480);
            this.Name = "frmSelectFile";
            this.Text = "frmSelectFile";
            this.Load += new System.EventHandler(this.frmSelectFile_Load);
            this.DAFormCancelClicked += new DevInfo.Lib.DI_LibWizForm.WizForm.DAFormCancelClickedEventHandler(this.frmSelectFile_DAFormCancelClicked);
            this.DAFormNextClicked += new DevInfo.Lib.DI_LibWizForm.WizForm.DAFormNextClickedEventHandler(this.frmSelectFile_DAFormNextClicked);
            this.DAFormFormSelectionChanged += new DevInfo.Lib.DI_LibWizForm.WizForm.DAFormFormSelectionChangedEventHandler(this.frmSelectFile_DAFormFormSelectionChanged);
            this.BasePnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DevInfo.UC.DI_UCFileSelectionControl.FileSelectionControl fileSelectionControl1;
    }
}
