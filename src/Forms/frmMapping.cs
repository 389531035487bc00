/*
 * Drives the wizard step where the user maps cells of a profile template workbook and sets default
 * values for each datasheet. When the form activates after the source or database files change, it
 * refills the default-value combos and loads the first source file into the Excel control. That
 * load fills the datasheet combo, and choosing a datasheet fetches or creates its Datasheet object
 * and shows its stored defaults. Combo handlers write edits back to SelectedDataSheet, and cell
 * events add, copy or remove its DataCells keyed by plain addresses such as "B3". Navigation
 * events write the rules sheet through the shared Utility.ProfileTemplateFile.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevInfo.Lib.DI_LibDAL;
using DevInfo.Lib.DI_LibWizForm;
using DevInfo.Lib.DI_LibBAL;
using DevInfo.Lib.DI_LibBAL.UI;
using di_Profile_Admin.Common;
using DevInfo.Lib.DI_LibProfiles;
using DevInfo.Lib.DI_LibProfiles.BAL;
using System.IO;
using DevInfo.Lib.DI_LibBAL.Utility;

namespace di_Profile_Admin.Forms
{
    public partial class frmMapping : WizForm
    {
        /// <summary>
        /// Datasheet behind the current cmbDatasheets entry. It is set to null while a sheet switch
        /// clears the combos, because their change handlers skip writing when it is null.
        /// </summary>
        Datasheet SelectedDataSheet = null;
        /// <summary>
        /// Raw address, as the Excel control reports it, of the last double-clicked cell; the OK
        /// handler colours this cell once the mapping is accepted.
        /// </summary>
        string SelectedCellAddress = string.Empty;

        /// <summary>
        /// Modeless mapping window that is reused between OK and Cancel; each new double-click
        /// disposes it and builds a fresh one.
        /// </summary>
        frmMappingWindow MappingWindow = null;

        /// <summary>
        /// Set while the mapping window is shown so further double-clicks are ignored; OK and
        /// Cancel reset it.
        /// </summary>
        bool IsMappingWindowOpened = false;

        #region Constructor

        public frmMapping()
        {
            InitializeComponent();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The tooltip object is recreated so earlier tooltip text is dropped. Without a language
        /// file only the English tooltip is set and the labels keep their designer text; otherwise
        /// every caption comes from DILanguage.
        /// </summary>
        public void ApplyLanguageSettings()
        {
            if (ToolTip1 != null)
            {
                ToolTip1.Dispose();
                ToolTip1 = new ToolTip();
            }

            if (string.IsNullOrEmpty(Utility.DefaultLanguageFilePath))
            {
                ToolTip1.SetToolTip(btnPreview, "Preview");
            }
            else
            {
                ToolTip1.SetToolTip(btnPreview, DILanguage.GetLanguageString("PREVIEW"));
                this.lblDataSheets.Text = DILanguage.GetLanguageString("DATASHEET");
                this.lblIUS.Text = DILanguage.GetLanguageString("INDICATOR");
                this.lblSource.Text = DILanguage.GetLanguageString("SOURCE");
                this.lblSubgroup.Text = DILanguage.GetLanguageString("SUBGROUP");
                this.lblTimeperiod.Text = DILanguage.GetLanguageString("TIMEPERIOD");
                this.lblUnit.Text = DILanguage.GetLanguageString("UNIT");
                this.grpDefaultValue.Text = DILanguage.GetLanguageString("DEFAULT");
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// The form is repainted before the border is removed, and Next is enabled so the user can
        /// go on without mapping any cell.
        /// </summary>
        private void frmMapping_Load(object sender, EventArgs e)
        {
            Refresh();
            Application.DoEvents();           
            this.Refresh();
            base.FormBorderStyle = FormBorderStyle.None;
            base.EnableButton(DevInfo.UC.DI_UCToolbarControl.ButtonTypes.Next);
        }

        private void frmMapping_Activated(object sender, EventArgs e)
        {
            // The preview button is hidden on every activation, whatever the file flags say.
            btnPreview.Visible = false;
            // A reload happens only after a file change, so coming back to this step otherwise
            // keeps the current sheet, combos and mappings as they are.
            if (Utility.IsSourceFileChanged || Utility.IsDatabaseFileChanged)
            {
                ApplyLanguageSettings();
                FillDefaultValueControls();

                // Only the first file enumerated from SourceFiles is loaded; the break stops after
                // one entry.
                foreach (string sFileName in Utility.SourceFiles.Keys)
                {
                    LoadExcelFile(Utility.SourceFiles[sFileName]);
                    break;
                }

                // Both flags are cleared after the reload so later activations skip it, even when
                // LoadExcelFile showed an error.
                Utility.IsSourceFileChanged = false;
                Utility.IsDatabaseFileChanged = false;
            }
        }

        private void frmMapping_DAFormFinishClicked(ref NavigateArgs e)
        {
            // Finish and Save both call UpdateTemplatefile and differ only in the flag passed.
            Utility.UpdateTemplatefile(true);
        }

        private void frmMapping_DAFormCancelClicked(ref NavigateArgs e)
        {
            // Navigation is cancelled when CloseApplication returns false.
            e.Cancel = !Utility.CloseApplication(true);
        }

        private void frmMapping_DAFormFormSelectionChanged(ref string formName, NavigateArgs e)
        {
            // The rules sheet is written before any change of step, so mappings made here reach
            // the template.
            Utility.ProfileTemplateFile.UpdateRulesSheet();

            // The process step needs a selected area; without one the user sees a message, the
            // move is cancelled and the area form is shown instead.
            if (formName.ToUpper() == "frmProcess".ToUpper() && string.IsNullOrEmpty(Utility.SelectedAreasID))
            {
                LanguageStrings.ShowMessageBox(LanguageStrings.SelectArea,false);
                e.Cancel = true;
                WizFormsCollection.ShowForm("frmArea1");
            }
        }

        private void frmMapping_DAFormNextClicked(ref NavigateArgs e)
        {
            Utility.ProfileTemplateFile.UpdateRulesSheet();
        }

        private void frmMapping_DAFormPreviousClicked(ref NavigateArgs e)
        {
            Utility.ProfileTemplateFile.UpdateRulesSheet();
        }

        private void frmMapping_DAFormSaveButtonClicked()
        {
            Utility.UpdateTemplatefile(false);
        }

        private void LoadExcelFile(string excelFileName)
        {
            try
            {
                // The shared template object is replaced before the control opens the file, so
                // FillDataSheetCombo reads the sheet names of this file. Any exception is shown as
                // a message and not passed on.
                Utility.ProfileTemplateFile = new diProfileTemplateFile(excelFileName);

                excelControl1.ExcelFileName = excelFileName;

                FillDataSheetCombo();
            }
            catch (Exception ex)
            {
                LanguageStrings.ShowErrorMessageBox(ex);
            }
        }

        private void FillDataSheetCombo()
        {
            // Sorted is set, so index 0 is the alphabetically first sheet. The Layout and Rules
            // sheets, compared case-insensitively, are never offered.
            cmbDatasheets.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDatasheets.Sorted = true;

            cmbDatasheets.Items.Clear();

            if (Utility.ProfileTemplateFile != null)
            {
                foreach (string sName in Utility.ProfileTemplateFile.AvailableSheetsName.Keys)
                {
                    if (sName.ToUpper() != "Layout".ToUpper() 
                        && sName.ToUpper() != "Rules".ToUpper())
                    {
                        cmbDatasheets.Items.Add(sName);
                    }
                }

                if (cmbDatasheets.Items.Count > 0)
                {
                    // Selecting an item raises cmbDatasheets_SelectedIndexChanged, which loads
                    // that sheet. With no data sheets nothing is selected and SelectedDataSheet
                    // keeps its old value.
                    cmbDatasheets.SelectedIndex = 0;
                }
            }
        }

        private void excelControl1_SheetSelectionChanged(string sheetName, int sheetIndex)
        {
            // For any sheet other than Rules or Layout, the sheet is activated, receives the
            // control's events, is made read-only, and the find/replace and paste-special menus
            // are turned off before the context menu is rebuilt.
            if (sheetName.ToUpper() != "Rules".ToUpper() &&
                sheetName.ToUpper() != "Layout".ToUpper())
            {
                excelControl1.ActivateSheet = sheetIndex;

                excelControl1.EnableEventsOnSheet = sheetIndex;

                excelControl1.IsReadOnly = true;

                excelControl1.ShowFindNReplaceMenu = false;

                excelControl1.ShowPasteSpecialMenu = false;

                excelControl1.CheckNSetContextMenu();
            }
        }

        private void cmbDatasheets_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(cmbDatasheets.Text))
                {
                    // Passes the value stored for this name in AvailableSheetsName, so only the
                    // chosen sheet stays visible.
                    excelControl1.HideAllSheetExceptOne(Utility.ProfileTemplateFile.AvailableSheetsName[cmbDatasheets.Text]);

                    // Must happen before ClearDefaultValues: clearing the combo text raises their
                    // change handlers, and with a live sheet those would overwrite its stored SRC
                    // and TP with empty strings.
                    SelectedDataSheet = null;

                    ClearDefaultValues();

                    // Gets the existing Datasheet for this name or creates one; LoadDefaultValues
                    // then copies its values into the combos.
                    SelectedDataSheet = Utility.ProfileTemplateFile.CheckNCreateDataSheet(cmbDatasheets.Text);

                    LoadDefaultValues();
                }
            }
            catch (Exception ex)
            {
                LanguageStrings.ShowErrorMessageBox(ex);
            }
        }

        void excelControl1_CellDoubleClicked(string address)
        {
            // Ignored while a mapping window is open. The mapping window receives the address
            // without sheet name or dollar signs and is shown modeless with this form as owner, so
            // cell selection can still change behind it.
            if (!IsMappingWindowOpened)
            {
                if (MappingWindow != null)
                {
                    MappingWindow.Dispose();
                }

                MappingWindow = new frmMappingWindow();
                SelectedCellAddress = address;
                MappingWindow.OKClicked += new EventHandler(MappingWindow_OKClicked);
                MappingWindow.CancelClicked += new EventHandler(MappingWindow_CancelClicked);
                MappingWindow.SelectedDataSheet = SelectedDataSheet;
                MappingWindow.CellAddress = GetCellAddressForProfile(SelectedCellAddress);
                MappingWindow.ShowInTaskbar = false;
                MappingWindow.ShowIcon = false;
                IsMappingWindowOpened = true;
                MappingWindow.Show(this);
            }
        }

        void MappingWindow_CancelClicked(object sender, EventArgs e)
        {
            // Hide is used instead of Close, so the window object stays alive until the next
            // double-click disposes it.
            MappingWindow.Hide();
            IsMappingWindowOpened = false;
        }

        void MappingWindow_OKClicked(object sender, EventArgs e)
        {
            // The cell gets the mapped colour, and the process flag is reset so later steps treat
            // the output as out of date.
            excelControl1.SetCellColor(SelectedCellAddress, Constants.MappedCellColor);
            Utility.IsProcessCompleted = false;
            MappingWindow.Hide();
            IsMappingWindowOpened = false;
        }

        void excelControl1_CellSelectionChanged(string address)
        {
            // Forwarded whenever a mapping window has ever been created, including while it is
            // hidden.
            if (MappingWindow != null)
            {
                MappingWindow.SetReferenceCell(GetCellAddressForProfile(address));
            }
        }

        /// <summary>
        /// Copies the mapping of the source cell to every target. Nothing is copied unless the
        /// source already has a DataCell. Each target gets its own Copy(), replacing any existing
        /// entry, with CellAddress rewritten to its own address. Example: source "Data!$B$3" and
        /// target "Data!$C$3" give a copy of "B3" stored under "C3".
        /// </summary>
        void excelControl1_CopyNPasteEvent(string SourceCellAddress, string[] TargetCells)
        {
            DataCell CellToCopy = null;
            string sAddress = GetCellAddressForProfile(SourceCellAddress);
            string sTargetCellAddress=string.Empty;

            if (SelectedDataSheet != null)
            {
                if (SelectedDataSheet.DataCells.ContainsKey(sAddress))
                {
                    CellToCopy = SelectedDataSheet.DataCells[sAddress];

                    foreach (string sTargetCell in TargetCells)
                    {
                        sTargetCellAddress = GetCellAddressForProfile(sTargetCell);                       
                        if (SelectedDataSheet.DataCells.ContainsKey(sTargetCellAddress))
                        {
                            SelectedDataSheet.DataCells[sTargetCellAddress] = CellToCopy.Copy();
                        }
                        else
                        {
                            SelectedDataSheet.DataCells.Add(sTargetCellAddress, CellToCopy.Copy());
                        }

                        SelectedDataSheet.DataCells[sTargetCellAddress].CellAddress = sTargetCellAddress;
                        excelControl1.SetCellColor(sTargetCell, Constants.MappedCellColor);
                    }
                }
            }

            // Reset even when nothing was copied.
            Utility.IsProcessCompleted = false;
        }

        /// <summary>
        /// Removes the mapping of each given cell and paints it white; cells without a mapping are
        /// left unchanged.
        /// </summary>
        void excelControl1_ClearAllLinkInfo(string[] Cells)
        {
            string sAddress = string.Empty;

            foreach (string Cell in Cells)
            {
                sAddress = GetCellAddressForProfile(Cell);
                
                if (SelectedDataSheet != null)
                {
                    if (SelectedDataSheet.DataCells.ContainsKey(sAddress))
                    {
                        SelectedDataSheet.DataCells.Remove(sAddress);
                        excelControl1.SetCellColor(Cell, Color.White);
                    }
                }
            }

            Utility.IsProcessCompleted = false;
        }

        /// <summary>
        /// Strips the sheet prefix and dollar signs: "Data!$C$5" becomes "C5". With no "!" IndexOf
        /// gives -1, so the whole string is kept and "$A$1" becomes "A1". Null or empty input
        /// returns an empty string.
        /// </summary>
        private string GetCellAddressForProfile(string value)
        {
            string sAddress = string.Empty;

            if (!string.IsNullOrEmpty(value))
            {
                sAddress = value.Substring(value.IndexOf("!") + 1).Replace("$", "");                
            }

            return sAddress;
        }

        void excelControl1_CopySelectedCell(string address)
        {
        }

        /// <summary>
        /// Unit and subgroup lists are emptied because their items depend on the indicator chosen.
        /// </summary>
        private void ClearDefaultValues()
        {
            cmbSource.Text = string.Empty;
            cmbTimeperiod.Text = string.Empty;
            cmbIndicator.Text = string.Empty;
            cmbUnit.Items.Clear();
            cmbSubgroup.Items.Clear();
        }

        /// <summary>
        /// Sources and timeperiods come from the shared database lists. The indicator list begins
        /// with an empty item, which sorts first, so the user can clear the choice. Its style is
        /// switched to DropDown, replacing the designer's DropDownList. Unit and subgroup stay
        /// empty until an indicator is chosen.
        /// </summary>
        private void FillDefaultValueControls()
        {
            cmbSource.Items.Clear();
            cmbSource.Sorted = true;

            foreach (string sRow in Utility.DbDatabase.SRCList)
            {
                cmbSource.Items.Add(sRow);
            }

            cmbTimeperiod.Items.Clear();
            cmbTimeperiod.Sorted = true;

            foreach (string sRow in Utility.DbDatabase.Timeperiods)
            {
                cmbTimeperiod.Items.Add(sRow);
            }

            cmbIndicator.Sorted = true;
            cmbIndicator.Items.Clear();

            cmbIndicator.DropDownStyle = ComboBoxStyle.DropDown;
            cmbUnit.Sorted = true;
            cmbUnit.Items.Clear();

            cmbSubgroup.Sorted = true;
            cmbSubgroup.Items.Clear();

            cmbIndicator.Items.Add(string.Empty);
            foreach (DataRow dr in Utility.DbDatabase.IndicatorTable.Rows)
            {
                cmbIndicator.Items.Add(Convert.ToString(dr["Indicator_Name"]));
            }
        }

        private void LoadDefaultValues()
        {
            LoadDefaultSource();

            LoadDefaultTimeperiod();

            LoadIUS();
        }

        /// <summary>
        /// IUS holds three GIds joined by "~" in indicator, unit, subgroup order; the first
        /// matching IUSTable row sets the three combos. If no row matches, the combos stay cleared.
        /// </summary>
        private void LoadIUS()
        {
            string indGId = string.Empty;
            string UnitGId = string.Empty;
            string SubGId = string.Empty;

            if (!string.IsNullOrEmpty(SelectedDataSheet.IUS))
            {
                string[] sIUS = DevInfo.Lib.DI_LibBAL.Utility.DICommon.SplitString(SelectedDataSheet.IUS, "~");

                indGId = sIUS[0];
                UnitGId = sIUS[1];
                SubGId = sIUS[2];

                DataRow[] drs = Utility.DbDatabase.IUSTable.Select("Indicator_GId='" + DevInfo.Lib.DI_LibBAL.Utility.DICommon.RemoveQuotes(indGId) +
                    "' and Unit_GId='" + DevInfo.Lib.DI_LibBAL.Utility.DICommon.RemoveQuotes(UnitGId) +
                    "' and Subgroup_Val_GId='" + DevInfo.Lib.DI_LibBAL.Utility.DICommon.RemoveQuotes(SubGId) + "'");

                foreach (DataRow dr in drs)
                {
                    // The order matters: the indicator text can raise its handler, which refills
                    // the unit list before the unit text is set, and the unit handler likewise
                    // fills the subgroup list.
                    cmbIndicator.Text = Convert.ToString(dr["Indicator_Name"]);
                    cmbUnit.Text = Convert.ToString(dr["Unit_Name"]);
                    cmbSubgroup.Text = Convert.ToString(dr["Subgroup_Val"]);
                    break;
                }
            }
        }

        private void LoadDefaultSource()
        {
            if (!string.IsNullOrEmpty(SelectedDataSheet.SRC))
            {
                // A stored source missing from the database list is added to the shared list and
                // to the combo so it can be shown.
                if (!Utility.DbDatabase.SRCList.Contains(SelectedDataSheet.SRC))
                {
                    Utility.DbDatabase.SRCList.Add(SelectedDataSheet.SRC);
                    cmbSource.Items.Add(SelectedDataSheet.SRC);
                }

                cmbSource.Text = SelectedDataSheet.SRC;
            }
        }

        private void LoadDefaultTimeperiod()
        {
            if (!string.IsNullOrEmpty(SelectedDataSheet.TP))
            {
                // Same handling as for sources: an unknown stored timeperiod is added to the
                // shared list and the combo.
                if (!Utility.DbDatabase.Timeperiods.Contains(SelectedDataSheet.TP))
                {
                    Utility.DbDatabase.Timeperiods.Add(SelectedDataSheet.TP);
                    cmbTimeperiod.Items.Add(SelectedDataSheet.TP);
                }

                cmbTimeperiod.Text = SelectedDataSheet.TP;
            }
        }

        private void cmbTimeperiod_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typed characters are limited to digits, '.', '-' and backspace; every other key is
            // marked handled and dropped.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '.' 
                || e.KeyChar == '-' || e.KeyChar == (char)Keys.Back)
            {
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Also wired to TextChanged, so typed text as well as a picked item is stored in SRC.
        /// </summary>
        private void cmbSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedDataSheet != null)
            {
                SelectedDataSheet.SRC = cmbSource.Text;
            }
        }

        /// <summary>
        /// Also wired to TextChanged, so typed text is stored in TP as it is entered.
        /// </summary>
        private void cmbTimeperiod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedDataSheet != null)
            {
                SelectedDataSheet.TP = cmbTimeperiod.Text;
            }
        }

        /// <summary>
        /// A new indicator invalidates the unit and subgroup choices, so both lists and the stored
        /// IUS are cleared; units for that indicator name come from the database.
        /// </summary>
        private void cmbIndicator_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbUnit.Items.Clear();
            cmbSubgroup.Items.Clear();

            if (SelectedDataSheet != null)
            {
                SelectedDataSheet.IUS = string.Empty;
            }

            if (!string.IsNullOrEmpty(cmbIndicator.Text))
            {
                List<string> UnitsByIndicator = Utility.DbDatabase.GetUnitsByIndicator(cmbIndicator.Text);
                foreach (string rw in UnitsByIndicator)
                {
                    cmbUnit.Items.Add(rw);
                }  
            }
        }

        /// <summary>
        /// A new unit clears subgroups and IUS, then lists the subgroups valid for the current
        /// indicator and unit.
        /// </summary>
        private void cmbUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbSubgroup.Items.Clear();

            if (SelectedDataSheet != null)
            {
                SelectedDataSheet.IUS = string.Empty;
            }

            if (!string.IsNullOrEmpty(cmbUnit.Text))
            {
                List<string> SubgroupByIndicatorandUnit = Utility.DbDatabase.GetSubgroupByIndicatorNUnit(cmbIndicator.Text, cmbUnit.Text);
                foreach (string rw in SubgroupByIndicatorandUnit)
                {
                    cmbSubgroup.Items.Add(rw);
                }
            }
        }

        /// <summary>
        /// The IUS string is built only once all three names are chosen; an empty subgroup clears
        /// it.
        /// </summary>
        private void cmbSubgroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(cmbSubgroup.Text))
            {
                if (SelectedDataSheet != null)
                {
                    SelectedDataSheet.IUS = Utility.DbDatabase.GetIUSString(cmbIndicator.Text, cmbUnit.Text, cmbSubgroup.Text);
                }
            }
            else if (SelectedDataSheet != null)
            {
                SelectedDataSheet.IUS = string.Empty;
            }
        }

        /// <summary>
        /// Previews the profile for one chosen area. The temp folder is deleted and recreated so
        /// only this run's files are in it; if that fails, a file-in-use message is shown and no
        /// dialog opens.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            bool isPreviewFolderFree = true;

            string sTempPreviewProfileFolder = DevInfo.Lib.DI_LibBAL.Utility.DICommon.DefaultFolder.DefaultExchangeTempFolder + "\\PreviewProfileFldr";
            frmArea frmPreviewArea = new frmArea();
            frmPreview frmPreview = new frmPreview();
            DBDatabase dbDatabase = new DBDatabase(Utility.DBConnection, Utility.DBQueries);

            try
            {
                try
                {
                    //Always create new folder
                    if (Directory.Exists(sTempPreviewProfileFolder))
                    {
                        Directory.Delete(sTempPreviewProfileFolder, true);
                    }

                    Directory.CreateDirectory(sTempPreviewProfileFolder);
                }
                catch (Exception)
                {
                    LanguageStrings.ShowMessageBox(LanguageStrings.FileInUse, false);
                    isPreviewFolderFree = false;
                }

                //Show dialog only if Preview Folder is free
                if (isPreviewFolderFree == true)
                {
                    frmPreviewArea.DIDatabase = dbDatabase;

                    // After the area is accepted, the rules sheet is written, profiles for the
                    // first source file are generated into the temp folder, and the first file
                    // found there is shown.
                    if (frmPreviewArea.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        this.Cursor = Cursors.WaitCursor;

                        Utility.ProfileTemplateFile.UpdateRulesSheet();

                        foreach (string sFileName in Utility.SourceFiles.Keys)
                        {
                            Profiles profiles = new Profiles(Utility.DBConnection, Utility.DBQueries);
                            profiles.GenerateProfiles(Utility.SourceFiles[sFileName], frmPreviewArea.AreaID, sTempPreviewProfileFolder, false);

                            DirectoryInfo selectedDirectoryInfo = new DirectoryInfo(sTempPreviewProfileFolder);

                            foreach (FileInfo excelProfileFileInfo in selectedDirectoryInfo.GetFiles())
                            {
                                this.Cursor = Cursors.Default;
                                frmPreview.FileNameWPath = excelProfileFileInfo.FullName;
                                frmPreview.ShowDialog();
                                break;
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                LanguageStrings.ShowErrorMessageBox(ex);
            }
            finally
            {
                // Both dialogs are disposed on every path, and the cursor is reset after errors as
                // well.
                frmPreviewArea.Dispose();
                frmPreview.Dispose();
            }

            this.Cursor = Cursors.Default;
        }

        #endregion
    }
}
