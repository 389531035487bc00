namespace di_Profile_Admin.Forms
{
    partial class frmMapping
    {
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
            this.excelControl1 = new DevInfo.UC.DI_UCExcelControl.ExcelControl();
            this.cmbDatasheets = new System.Windows.Forms.ComboBox();
            this.lblDataSheets = new System.Windows.Forms.Label();
            this.rtlPanel1 = new DevInfo.UC.DI_UCRTLControl.RTLPanel();
            this.grpDefaultValue = new System.Windows.Forms.GroupBox();
            this.lblSubgroup = new System.Windows.Forms.Label();
            this.lblUnit = new System.Windows.Forms.Label();
            this.cmbSubgroup = new System.Windows.Forms.ComboBox();
            this.cmbUnit = new System.Windows.Forms.ComboBox();
            this.cmbIndicator = new System.Windows.Forms.ComboBox();
            this.lblIUS = new System.Windows.Forms.Label();
            this.cmbTimeperiod = new System.Windows.Forms.ComboBox();
            this.lblTimeperiod = new System.Windows.Forms.Label();
            this.cmbSource = new System.Windows.Forms.ComboBox();
            this.lblSource = new System.Windows.Forms.Label();
            this.btnPreview = new System.Windows.Forms.Button();
            this.BasePnlMain.SuspendLayout();
            this.rtlPanel1.SuspendLayout();
            this.grpDefaultValue.SuspendLayout();
            this.SuspendLayout();
            // 
            // BasePnlMain
            // 
            this.BasePnlMain.Controls.Add(this.excelControl1);
            this.BasePnlMain.Controls.Add(this.rtlPanel1);
            this.BasePnlMain.Size = new System.Drawing.Size(752, 505);
            // 
            // excelControl1
            // 
            this.excelControl1.CurrentColumnIndex = 0;
            this.excelControl1.CurrentRowIndex = 0;
            this.excelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.excelControl1.EnableEventsOnSheet = 0;
            this.excelControl1.ExcelFileName = null;
            this.excelControl1.IsReadOnly = false;
            this.excelControl1.Location = new System.Drawing.Point(0, 216);
            this.excelControl1.Name = "excelControl1";
            this.excelControl1.ShowFindNReplaceMenu = true;
            this.excelControl1.ShowPasteSpecialMenu = false;
            this.excelControl1.Size = new System.Drawing.Size(752, 289);
            this.excelControl1.TabIndex = 13;
            this.excelControl1.CellDoubleClicked += new DevInfo.UC.DI_UCExcelControl.ExcelControlCell_DoubleClicked(this.excelControl1_CellDoubleClicked);
            this.excelControl1.SheetSelectionChanged += new DevInfo.UC.DI_UCExcelControl.ExcelControl_SheetSelectionChanged(this.excelControl1_SheetSelectionChanged);
            this.excelControl1.ClearAllLinkInfo += new DevInfo.UC.DI_UCExcelControl.ExcelControl_ClearAllMenuClicked(this.excelControl1_ClearAllLinkInfo);
            this.excelControl1.CellSelectionChanged += new DevInfo.UC.DI_UCExcelControl.ExcelControl_CellSelectionChanged(this.excelControl1_CellSelectionChanged);
            this.excelControl1.CopyNPasteEvent += new DevInfo.UC.DI_UCExcelControl.ExcelControl_CopyNPaste(this.excelControl1_CopyNPasteEvent);
            this.excelControl1.CopySelectedCell += new DevInfo.UC.DI_UCExcelControl.ExcelControlCell_DoubleClicked(this.excelControl1_CopySelectedCell);
            // 
            // cmbDatasheets
            // 
            this.cmbDatasheets.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbDatasheets.FormattingEnabled = true;
            this.cmbDatasheets.Location = new System.Drawing.Point(6, 20);
            this.cmbDatasheets.Name = "cmbDatasheets";
            this.cmbDatasheets.Size = new System.Drawing.Size(743, 21);
            this.cmbDatasheets.TabIndex = 1;
            this.cmbDatasheets.SelectedIndexChanged += new System.EventHandler(this.cmbDatasheets_SelectedIndexChanged);
            // 
            // lblDataSheets
            // 
            this.lblDataSheets.AutoSize = true;
            this.lblDataSheets.Location = new System.Drawing.Point(3, 5);
            this.lblDataSheets.Name = "lblDataSheets";
            this.lblDataSheets.Size = new System.Drawing.Size(61, 13);
            this.lblDataSheets.TabIndex = 0;
            this.lblDataSheets.Text = "Datasheets";
            // 
            // rtlPanel1
            // 
            this.rtlPanel1.Controls.Add(this.grpDefaultValue);
            this.rtlPanel1.Controls.Add(this.cmbDatasheets);
            this.rtlPanel1.Controls.Add(this.lblDataSheets);
            this.rtlPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.rtlPanel1.Location = new System.Drawing.Point(0, 0);
            this.rtlPanel1.Name = "rtlPanel1";
            this.rtlPanel1.Size = new System.Drawing.Size(752, 216);
            this.rtlPanel1.TabIndex = 3;
            // 
            // grpDefaultValue
            // 
            this.grpDefaultValue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDefaultValue.Controls.Add(this.lblSubgroup);
            this.grpDefaultValue.Controls.Add(this.lblUnit);
            this.grpDefaultValue.Controls.Add(this.cmbSubgroup);
            this.grpDefaultValue.Controls.Add(this.cmbUnit);
            this.grpDefaultValue.Controls.Add(this.cmbIndicator);
            this.grpDefaultValue.Controls.Add(this.lblIUS);
            this.grpDefaultValue.Controls.Add(this.cmbTimeperiod);
            this.grpDefaultValue.Controls.Add(this.lblTimeperiod);
            this.grpDefaultValue.Controls.Add(this.cmbSource);
            this.grpDefaultValue.Controls.Add(this.lblSource);
            this.grpDefaultValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpDefaultValue.Location = new System.Drawing.Point(6, 48);
            this.grpDefaultValue.Name = "grpDefaultValue";
            this.grpDefaultValue.Size = new System.Drawing.Size(743, 162);
            this.grpDefaultValue.TabIndex = 2;
            this.grpDefaultValue.TabStop = false;
            this.grpDefaultValue.Text = "Default values";
            // 
            // lblSubgroup
            // 
            this.lblSubgroup.AutoSize = true;
            this.lblSubgroup.Location = new System.Drawing.Point(10, 132);
            this.lblSubgroup.Name = "lblSubgroup";
            this.lblSubgroup.Size = new System.Drawing.Size(53, 13);
            this.lblSubgroup.TabIndex = 11;
            this.lblSubgroup.Text = "Subgroup";
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.Location = new System.Drawing.Point(9, 102);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(26, 13);
            this.lblUnit.TabIndex = 9;
            this.lblUnit.Text = "Unit";
            // 
            // cmbSubgroup
            // 
            this.cmbSubgroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSubgroup.FormattingEnabled = true;
            this.cmbSubgroup.Location = new System.Drawing.Point(90, 129);
            this.cmbSubgroup.Name = "cmbSubgroup";
            this.cmbSubgroup.Size = new System.Drawing.Size(386, 21);
            this.cmbSubgroup.TabIndex = 12;
            this.cmbSubgroup.SelectedIndexChanged += new System.EventHandler(this.cmbSubgroup_SelectedIndexChanged);
            // 
            // cmbUnit
            // 
            this.cmbUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUnit.FormattingEnabled = true;
            this.cmbUnit.Location = new System.Drawing.Point(90, 102);
            this.cmbUnit.Name = "cmbUnit";
            this.cmbUnit.Size = new System.Drawing.Size(386, 21);
            this.cmbUnit.TabIndex = 10;
            this.cmbUnit.SelectedIndexChanged += new System.EventHandler(this.cmbUnit_SelectedIndexChanged);
            // 
            // cmbIndicator
            // 
            this.cmbIndicator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIndicator.FormattingEnabled = true;
            this.cmbIndicator.Location = new System.Drawing.Point(90, 75);
            this.cmbIndicator.Name = "cmbIndicator";
            this.cmbIndicator.Size = new System.Drawing.Size(386, 21);
            this.cmbIndicator.TabIndex = 8;
            this.cmbIndicator.SelectedIndexChanged += new System.EventHandler(this.cmbIndicator_SelectedIndexChanged);
            // 
            // lblIUS
            // 
            this.lblIUS.AutoSize = true;
            this.lblIUS.Location = new System.Drawing.Point(9, 75);
            this.lblIUS.Name = "lblIUS";
            this.lblIUS.Size = new System.Drawing.Size(48, 13);
            this.lblIUS.TabIndex = 7;
            this.lblIUS.Text = "Indicator";
            // 
            // cmbTimeperiod
            // 
            this.cmbTimeperiod.FormattingEnabled = true;
            this.cmbTimeperiod.Location = new System.Drawing.Point(90, 48);
            this.cmbTimeperiod.Name = "cmbTimeperiod";
            this.cmbTimeperiod.Size = new System.Drawing.Size(221, 21);
            this.cmbTimeperiod.TabIndex = 6;
            this.cmbTimeperiod.SelectedIndexChanged += new System.EventHandler(this.cmbTimeperiod_SelectedIndexChanged);
            this.cmbTimeperiod.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbTimeperiod_KeyPress);
            this.cmbTimeperiod.TextChanged += new System.EventHandler(this.cmbTimeperiod_SelectedIndexChanged);
            // 
            // lblTimeperiod
            // 
            this.lblTimeperiod.AutoSize = true;
            this.lblTimeperiod.Location = new System.Drawing.Point(9, 48);
            this.lblTimeperiod.Name = "lblTimeperiod";
            this.lblTimeperiod.Size = new System.Drawing.Size(59, 13);
            this.lblTimeperiod.TabIndex = 5;
            this.lblTimeperiod.Text = "Timeperiod";
            // 
            // cmbSource
            // 
            this.cmbSource.FormattingEnabled = true;
            this.cmbSource.Location = new System.Drawing.Point(90, 17);
            this.cmbSource.Name = "cmbSource";
            this.cmbSource.Size = new System.Drawing.Size(221, 21);
            this.cmbSource.TabIndex = 4;
            this.cmbSource.SelectedIndexChanged += new System.EventHandler(this.cmbSource_SelectedIndexChanged);
            this.cmbSource.TextChanged += new System.EventHandler(this.cmbSource_SelectedIndexChanged);
            // 
            // lblSource
            // 
            this.lblSource.AutoSize = true;
            this.lblSource.Location = new System.Drawing.Point(9, 20);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(41, 13);
            this.lblSource.TabIndex = 3;
            this.lblSource.Text = "Source";
            // 
            // btnPreview
            // 
            this.btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPreview.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnPreview.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPreview.Location = new System.Drawing.Point(12, 592);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(73, 21);
            this.btnPreview.TabIndex = 30;
            this.btnPreview.Text = "Preview";
            this.btnPreview.UseVisualStyleBackColor = false;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // frmMapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(752, 625);
            this.Controls.Add(this.btnPreview);
            this.Name = "frmMapping";
            this.Text = "frmMapping";
            this.Load += new System.EventHandler(this.frmMapping_Load);
            this.DAFormSaveButtonClicked += new DevInfo.Lib.DI_LibWizForm.WizForm.DAFormSaveButtonClickedEventHandler(this.frmMapping_DAFormSaveButtonClicked);
            this.DAFormCancelClicked += new DevInfo.Lib.DI_LibWizForm.WizForm.DAFormCancelClickedEventHandler(this.frmMapping_DAFormCancelClicked);
            this.Activated += new System.EventHandler(this.frmMapping_Activated);
            this.DAFormFinishClicked += new DevInfo.Lib.DI_LibWizForm.WizForm.DAFormFinishClickedEventHandler(this.frmMapping_DAFormFinishClicked);
            this.DAFormNextClicked += new DevInfo.Lib.DI_LibWizForm.WizForm.DAFormNextClickedEventHandler(this.frmMapping_DAFormNextClicked);
            this.DAFormPreviousClicked += new DevInfo.Lib.DI_LibWizForm.WizForm.DAFormPreviousClickedEventHandler(this.frmMapping_DAFormPreviousClicked);
            this.DAFormFormSelectionChanged += new DevInfo.Lib.DI_LibWizForm.WizForm.DAFormFormSelectionChangedEventHandler(this.frmMapping_DAFormFormSelectionChanged);
            this.Controls.SetChildIndex(this.BasePnlMain, 0);
            this.Controls.SetChildIndex(this.btnPreview, 0);
            this.BasePnlMain.ResumeLayout(false);
            this.rtlPanel1.ResumeLayout(false);
            this.rtlPanel1.PerformLayout();
            this.grpDefaultValue.ResumeLayout(false);
            this.grpDefaultValue.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private DevInfo.UC.DI_UCExcelControl.ExcelControl excelControl1;
        private System.Windows.Forms.ToolTip ToolTip1 = new System.Windows.Forms.ToolTip();
        private DevInfo.UC.DI_UCRTLControl.RTLPanel rtlPanel1;
        private System.Windows.Forms.Label lblDataSheets;
        private System.Windows.Forms.ComboBox cmbDatasheets;
        private System.Windows.Forms.GroupBox grpDefaultValue;
        private System.Windows.Forms.ComboBox cmbSubgroup;
        private System.Windows.Forms.ComboBox cmbUnit;
        private System.Windows.Forms.ComboBox cmbIndicator;
        private System.Windows.Forms.Label lblIUS;
        private System.Windows.Forms.ComboBox cmbTimeperiod;
        private System.Windows.Forms.Label lblTimeperiod;
        private System.Windows.Forms.ComboBox cmbSource;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.Label lblSubgroup;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.Button btnPreview;        
    }
}
