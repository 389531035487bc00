namespace di_Profile_Admin.Forms
{
    partial class frmArea1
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
            DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference userPreference1 = new DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference();
            DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.GraphPreference graphPreference1 = new DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.GraphPreference();
            DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.DatabasePreference databasePreference1 = new DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.DatabasePreference();
            DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.DataviewPreference dataviewPreference1 = new DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.DataviewPreference();
            DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.GeneralPreference generalPreference1 = new DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.GeneralPreference();
            DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.IndicatorPreference indicatorPreference1 = new DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.IndicatorPreference();
            DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.LanguagePreference languagePreference1 = new DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.LanguagePreference();
            DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.MapPrefernce mapPrefernce1 = new DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.MapPrefernce();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmArea1));
            DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.MRUPreference mruPreference1 = new DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.MRUPreference();
            DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.SoundPreference soundPreference1 = new DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.SoundPreference();
            DevInfo.Lib.DI_LibDAL.UserSelection.UserSelection userSelection1 = new DevInfo.Lib.DI_LibDAL.UserSelection.UserSelection();
            DevInfo.Lib.DI_LibDAL.UserSelection.DataViewFilters dataViewFilters1 = new DevInfo.Lib.DI_LibDAL.UserSelection.DataViewFilters();
            DevInfo.Lib.DI_LibDAL.UserSelection.DataValueFilter dataValueFilter1 = new DevInfo.Lib.DI_LibDAL.UserSelection.DataValueFilter();
            this.areaTreeSelectionControl = new DevInfo.UC.DI_UCTreeSelectionControl.TreeSelectionControl();
            this.chkPDF = new System.Windows.Forms.CheckBox();
            this.BasePnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // BasePnlMain
            // 
            this.BasePnlMain.Controls.Add(this.areaTreeSelectionControl);
            // 
            // areaTreeSelectionControl
            // 
            this.areaTreeSelectionControl.BackColor = System.Drawing.Color.Transparent;
            this.areaTreeSelectionControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.areaTreeSelectionControl.DockToHorizontal = false;
            this.areaTreeSelectionControl.GlobalColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(62)))), ((int)(((byte)(148)))));
            this.areaTreeSelectionControl.IndicatorClassificationType = DevInfo.Lib.DI_LibDAL.Queries.ICType.Sector;
            this.areaTreeSelectionControl.IsAutoFill = false;
            this.areaTreeSelectionControl.LinesPerPage = 50;
            this.areaTreeSelectionControl.Location = new System.Drawing.Point(0, 0);
            this.areaTreeSelectionControl.Name = "areaTreeSelectionControl";
            this.areaTreeSelectionControl.Paging = false;
            this.areaTreeSelectionControl.ShowAreaLevelSelector = false;
            this.areaTreeSelectionControl.ShowAreaMapForSelection = false;
            this.areaTreeSelectionControl.ShowAutoSelector = true;
            this.areaTreeSelectionControl.ShowIUSButton = false;
            this.areaTreeSelectionControl.ShowSearchIcon = true;
            this.areaTreeSelectionControl.Size = new System.Drawing.Size(752, 360);
            this.areaTreeSelectionControl.TabIndex = 0;
            this.areaTreeSelectionControl.TempFolderPath = "";
            this.areaTreeSelectionControl.TreeType = DevInfo.UC.DI_UCTreeControl.TreeType.Area;
            graphPreference1.ChartType = 51;
            userPreference1.Chart = graphPreference1;
            databasePreference1.DatabaseLanguage = "_en";
            databasePreference1.DefaultDbInfo = "";
            databasePreference1.SelectedConnectionDetail = null;
            databasePreference1.SelectedConnectionName = "";
            databasePreference1.SelectedDatasetName = "";
            databasePreference1.SelectedDatasetPrefix = "";
            databasePreference1.SelectedDbInfo = "";
            databasePreference1.SqlExpressInstanceName = "\\sqlexpress";
            userPreference1.Database = databasePreference1;
            dataviewPreference1.AllowRowFiltering = false;
            dataviewPreference1.DataValueAlignment = DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.Alignment.Right;
            dataviewPreference1.DataviewAlternateColor = "#ECECFF";
            dataviewPreference1.DecimalPrecision = 2;
            dataviewPreference1.DIWizardGraphPreviewLimit = 200;
            dataviewPreference1.DIWizardTablePreviewLimit = 20000;
            dataviewPreference1.Fields = null;
            dataviewPreference1.GraphPresentationLimit = 20000;
            dataviewPreference1.GraphPreviewLimit = 200;
            dataviewPreference1.ICConventionGIds = "";
            dataviewPreference1.ICFields = "";
            dataviewPreference1.ICGoalGIds = "";
            dataviewPreference1.ICInstitutionalGIds = "";
            dataviewPreference1.ICSectorGIds = "";
            dataviewPreference1.ICSourceGIds = "";
            dataviewPreference1.ICThemeGIds = "";
            dataviewPreference1.MetadataAreaField = "";
            dataviewPreference1.MetadataIndicatorField = "";
            dataviewPreference1.MetadataSourceField = "";
            dataviewPreference1.PreviewHeight = 350;
            dataviewPreference1.ShowDataviewAlternateColor = true;
            dataviewPreference1.ShowPreview = true;
            dataviewPreference1.SortFields = "";
            dataviewPreference1.TablePresentationLimit = 20000;
            dataviewPreference1.TablePreviewLimit = 1000;
            userPreference1.DataView = dataviewPreference1;
            generalPreference1.AdaptationPath = "";
            generalPreference1.AreaDockHorizontal = false;
            generalPreference1.ClassicView = false;
            generalPreference1.GlobalColor = "#243E94";
            generalPreference1.IndicatorDockHorizontal = false;
            generalPreference1.LastGalleryLocation = "";
            generalPreference1.PageNumber = 1;
            generalPreference1.PageSize = 1000;
            generalPreference1.RecommendedSourceColor = "#D8E8FF";
            generalPreference1.ShowAutoSelectDialog = false;
            generalPreference1.ShowComments = false;
            generalPreference1.ShowExcel = true;
            generalPreference1.ShowGlobalColor = true;
            generalPreference1.ShowPresentationSaveDialog = true;
            generalPreference1.ShowRecommendedSourceColor = true;
            generalPreference1.SortAreaTreeByAreaId = true;
            generalPreference1.SourceDockHorizontal = false;
            userPreference1.General = generalPreference1;
            indicatorPreference1.DefaultICType = DevInfo.Lib.DI_LibDAL.Queries.ICType.Sector;
            indicatorPreference1.SelectedICType = DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.ICTypes.All;
            indicatorPreference1.ShowIndicatorWithData = false;
            indicatorPreference1.XMLSelectedICType = 127;
            userPreference1.Indicator = indicatorPreference1;
            languagePreference1.FontName = "Arial";
            languagePreference1.FontSize = 8;
            languagePreference1.FontStyle = System.Drawing.FontStyle.Regular;
            languagePreference1.InterfaceLanguage = "DI_English [en]";
            userPreference1.Language = languagePreference1;
            mapPrefernce1.DefaultLegendColors = ((System.Collections.Generic.List<string>)(resources.GetObject("mapPrefernce1.DefaultLegendColors")));
            mapPrefernce1.WorldWindPath = "C:\\Galtario\\World Wind 1.3";
            userPreference1.Mapping = mapPrefernce1;
            mruPreference1.MRUDatabase = ((System.Collections.Generic.List<string>)(resources.GetObject("mruPreference1.MRUDatabase")));
            mruPreference1.MRULanguage = ((System.Collections.Generic.List<string>)(resources.GetObject("mruPreference1.MRULanguage")));
            userPreference1.MRU = mruPreference1;
            soundPreference1.Mute = true;
            soundPreference1.SoundFile = "Default.wav";
            userPreference1.Sound = soundPreference1;
            userPreference1.UserPreferenceChanged = DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference.AffectedDataview.None;
            userSelection1.AreaIds = "";
            userSelection1.AreaNIds = "";
            dataValueFilter1.FromDataValue = 0D;
            dataValueFilter1.OpertorType = DevInfo.Lib.DI_LibDAL.UserSelection.OpertorType.None;
            dataValueFilter1.ToDataValue = 0D;
            dataViewFilters1.DataValueFilter = dataValueFilter1;
            dataViewFilters1.DeletedDataGIds = "";
            dataViewFilters1.DeletedDataNIds = "";
            dataViewFilters1.DeletedRanks = "";
            dataViewFilters1.DeletedSourceNames = "";
            dataViewFilters1.DeletedSourceNIds = "";
            dataViewFilters1.DeletedSubgroupGIds = "";
            dataViewFilters1.DeletedSubgroupNIds = "";
            dataViewFilters1.DeletedUnitGIds = "";
            dataViewFilters1.DeletedUnitNIds = "";
            dataViewFilters1.IndicatorDataValueFilters = ((DevInfo.Lib.DI_LibDAL.UserSelection.IndicatorDataValueFilters)(resources.GetObject("dataViewFilters1.IndicatorDataValueFilters")));
            dataViewFilters1.MostRecentData = false;
            dataViewFilters1.ShowRecommendedSourceByRank = true;
            dataViewFilters1.ShowSourceByIUS = true;
            dataViewFilters1.ShowSubgroupByIndicator = true;
            dataViewFilters1.ShowUnitByIndicator = true;
            dataViewFilters1.UltraWinGridAutoFilters = ((DevInfo.Lib.DI_LibDAL.UserSelection.UltraWinGridAutoFilters)(resources.GetObject("dataViewFilters1.UltraWinGridAutoFilters")));
            userSelection1.DataViewFilters = dataViewFilters1;
            userSelection1.ICGIds = "";
            userSelection1.ICNIds = "";
            userSelection1.IndicatorGIds = "";
            userSelection1.IndicatorNIds = "";
            userSelection1.ShowIUS = true;
            userSelection1.SourceNames = "";
            userSelection1.SourceNIds = "";
            userSelection1.SubgroupValGIds = "";
            userSelection1.SubgroupValNIds = "";
            userSelection1.TimePeriodNIds = "";
            userSelection1.TimePeriods = "";
            userSelection1.UnitGIds = "";
            userSelection1.UnitNIds = "";
            userSelection1.UserSelectionChanged = true;
            userPreference1.UserSelection = userSelection1;
            this.areaTreeSelectionControl.UserPrefences = userPreference1;
            // 
            // chkPDF
            // 
            this.chkPDF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkPDF.AutoSize = true;
            this.chkPDF.Location = new System.Drawing.Point(12, 451);
            this.chkPDF.Name = "chkPDF";
            this.chkPDF.Size = new System.Drawing.Size(94, 17);
            this.chkPDF.TabIndex = 30;
            this.chkPDF.Text = "Generate PDF";
            this.chkPDF.UseVisualStyleBackColor = true;
            this.chkPDF.CheckedChanged += new System.EventHandler(this.chkPDF_CheckedChanged);
            // 
            // frmArea1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(752, 480);
            this.Controls.Add(this.chkPDF);
            this.Name = "frmArea1";
            this.Text = "frmArea1";
            this.Load += new System.EventHandler(this.frmArea1_Load);
            this.DAFormCancelClicked += new DevInfo.Lib.DI_LibWizForm.WizForm.DAFormCancelClickedEventHandler(this.frmArea1_DAFormCancelClicked);
            this.Activated += new System.EventHandler(this.frmArea1_Activated);
            this.DAFormNextClicked += new DevInfo.Lib.DI_LibWizForm.WizForm.DAFormNextClickedEventHandler(this.frmArea1_DAFormNextClicked);
            this.DAFormPreviousClicked += new DevInfo.Lib.DI_LibWizForm.WizForm.DAFormPreviousClickedEventHandler(this.frmArea1_DAFormPreviousClicked);
            this.DAFormFormSelectionChanged += new DevInfo.Lib.DI_LibWizForm.WizForm.DAFormFormSelectionChangedEventHandler(this.frmArea1_DAFormFormSelectionChanged);
            this.DAFormToolBarButtonClicked += new DevInfo.Lib.DI_LibWizForm.WizForm.DAFormToolBarButtonClickedEventHandler(this.frmArea1_DAFormToolBarButtonClicked);
            this.Controls.SetChildIndex(this.BasePnlMain, 0);
            this.Controls.SetChildIndex(this.chkPDF, 0);
            this.BasePnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevInfo.UC.DI_UCTreeSelectionControl.TreeSelectionControl areaTreeSelectionControl;
        private System.Windows.Forms.CheckBox chkPDF;
    }
}
