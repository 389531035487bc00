/*
 * Lets the user pick one Excel workbook as a wizard step and records it in shared state. On Next
 * or a jump, CheckNUpdateGlobalVariables checks the pick and, only when it differs from what is
 * recorded, copies each valid workbook to a temp file. It stores the original-to-copy pairs in
 * Utility.SourceFiles. A new source also clears the database objects and raises
 * IsSourceFileChanged, which frmSelectDatabase reads on activation. Jumps to later steps are
 * redirected to the database or area step while those are still unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevInfo.Lib.DI_LibWizForm;
using DevInfo.Lib.DI_LibBAL.Utility;
using DevInfo.Lib.DI_LibBAL.Utility.MRU;
using DevInfo.UC.DI_UCFileSelectionControl;

using di_Profile_Admin.Common;
using System.IO;

namespace di_Profile_Admin.Forms
{
    public partial class frmSelectFile : WizForm
    {
        public frmSelectFile()
        {
            InitializeComponent();
        }

        public void ApplyLanguageSettings()
        {

        }

        private void frmSelectFile_Load(object sender, EventArgs e)
        {
            this.Name = @"frmSelectFile";
            // Pending window messages are processed and the form is repainted before the picker is
            // loaded.
            Application.DoEvents();
            this.Refresh();
            this.FormBorderStyle = FormBorderStyle.None;

			LoadFileSelectionControl();
        }

        private void frmSelectFile_DAFormCancelClicked(ref DevInfo.Lib.DI_LibWizForm.NavigateArgs e)
        {
            Utility.CloseApplication(true);
        }

        /// <summary>
        /// After a valid pick, a jump to any step other than frmSelectDatabase needs a database
        /// path. Without one, the wizard goes to that step and the area choice and process state
        /// are reset. A jump to frmProcess also needs an area, otherwise the wizard goes to
        /// frmArea1.
        /// </summary>
        private void frmSelectFile_DAFormFormSelectionChanged(ref string formName, DevInfo.Lib.DI_LibWizForm.NavigateArgs e)
        {
            if (CheckNUpdateGlobalVariables())
            {
                if (string.IsNullOrEmpty(Utility.DBFileNameWPath) && formName.ToUpper() != "frmSelectDatabase".ToUpper())
                {
                    LanguageStrings.ShowMessageBox(LanguageStrings.SelectDatabase, false);
                    e.Cancel = true;
                    WizFormsCollection.ShowForm("frmSelectDatabase");
                    Utility.SelectedAreasID = string.Empty;

                    Utility.IsProcessCompleted = false;
                }
                else if (string.IsNullOrEmpty(Utility.SelectedAreasID) && formName.ToUpper() == @"frmProcess".ToUpper())
                {
                    e.Cancel = true;
                    LanguageStrings.ShowMessageBox(LanguageStrings.SelectArea, false);
                    WizFormsCollection.ShowForm("frmArea1");

                    Utility.IsProcessCompleted = false;
                }
            }
            else
            {
                e.Cancel = true;
            } 
        }

        private void frmSelectFile_DAFormNextClicked(ref DevInfo.Lib.DI_LibWizForm.NavigateArgs e)
        {
            e.Cancel = !CheckNUpdateGlobalVariables();
        }

        private void LoadFileSelectionControl()
        {
            // Replacing the designer's dictionary leaves the last-file type as the only entry, so
            // the Add below cannot meet an existing key.
            fileSelectionControl1.FileSelectionTypes = new Dictionary<MRUKey, DIFileInfo>();
            fileSelectionControl1.Dock = DockStyle.Fill;
            fileSelectionControl1.BringToFront();

            fileSelectionControl1.PrefFilePath = Utility.PrefFilePath;
            fileSelectionControl1.AllowMultipleSelection = false;

            List<string> xlsExtn = new List<string>();
            xlsExtn.Add(".xls");
            xlsExtn.Add(".xlsx");
            // The extension-list overload is used so that both .xls and .xlsx files are offered.
            fileSelectionControl1.FileSelectionTypes.Add(MRUKey.LastFile, new DIFileInfo("Select File", xlsExtn, MRUKey.LastFile));
            fileSelectionControl1.LoadFileSelectionControl();
            fileSelectionControl1.ShowCounts();
        }

        /// <summary>
        /// Besides testing for a pick, it stores the first file's folder and full path in Utility.
        /// This happens even if the workbook later proves invalid.
        /// </summary>
        private bool IsFileSelected()
        {
            bool retValue = true;

            if (fileSelectionControl1.GetSelectedFiles().Count == 0)
            {
                retValue = false;
            }
            else
            {
                Utility.SourcePath = Path.GetDirectoryName(fileSelectionControl1.GetSelectedFiles()[0]);
                Utility.SourceFileName = Convert.ToString(fileSelectionControl1.GetSelectedFiles()[0]);
            }
            return retValue;
        }

        /// <summary>
        /// Returns true when nothing is recorded, when the counts differ, or when any selected file
        /// is not a recorded key. For example, with a.xls recorded and b.xls selected, the counts
        /// are 1 and 1, but b.xls is not a key, so the result is true. Any exception is swallowed
        /// and read as unchanged.
        /// </summary>
        private bool IsFileSelectionChanged()
        {
            bool retValue = false;
            try
            {
                if (Utility.SourceFiles.Count > 0 && fileSelectionControl1.GetSelectedFiles().Count == Utility.SourceFiles.Count)
                {
                    foreach (string file in fileSelectionControl1.GetSelectedFiles())
                    {
                        if (!Utility.SourceFiles.ContainsKey(file))
                        {
                            retValue = true;
                        }
                    }
                }
                else
                {
                    retValue = true;
                }
            }
            catch
            {
            }

            return retValue;
        }

        private bool CheckNUpdateGlobalVariables()
        {
            bool retValue = false;

            string targetFilename = string.Empty;

            if (IsFileSelected())
            {
                // An unchanged pick skips the else-free branch below and returns true without
                // copying again.
                if (Utility.SourceFiles.Count == 0 || IsFileSelectionChanged())
                {
                    retValue = true;
                    Utility.SourceFiles.Clear();

                    foreach (string file in fileSelectionControl1.GetSelectedFiles())
                    {
                        if (Utility.IsValidWorkBook(file))
                        {
                            targetFilename = Utility.CopyToTemp(file);
                            // The key is the user's file and the value is its temp copy.
                            Utility.SourceFiles.Add(file, targetFilename);
                        }
                        else
                        {
                            retValue = false;
                            // One invalid workbook empties the whole map and ends the loop, so no
                            // partial set remains.
                            Utility.SourceFiles.Clear();
                            LanguageStrings.ShowMessageBox(LanguageStrings.InvalidFileFormat, false);
                            break;
                        }
                    }

                    // These run even after an invalid workbook, because the earlier map has
                    // already been cleared.
                    Utility.IsSourceFileChanged = true;
                    Utility.ClearDatabaseObjects();
                }
                else
                {
                    retValue = true;
                }
            }
            else
            {
                LanguageStrings.ShowMessageBox(LanguageStrings.SelectFile, false);
                retValue = false;
            }

            return retValue;
        }
    }
}
