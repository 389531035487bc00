/*
 * Lets the user pick one database file as a wizard step and makes it the shared current database.
 * The form loads a file picker limited to the database type. On Next, Previous or a jump to
 * another step, it checks the pick through CheckNSetGlobalVariables, which reloads database
 * objects only when the chosen path differs from the stored one. The Activated handler clears the
 * pick after the file step has flagged a new source file, so an older database choice does not
 * carry forward.
 */
using System;
using System.Windows.Forms;
using DevInfo.Lib.DI_LibBAL.Utility;
using DevInfo.Lib.DI_LibBAL.Utility.MRU;
using DevInfo.Lib.DI_LibWizForm;
using DevInfo.UC.DI_UCFileSelectionControl;
using di_Profile_Admin.Common;

namespace di_Profile_Admin.Forms
{
    public partial class frmSelectDatabase : WizForm
    {
        public frmSelectDatabase()
        {
            InitializeComponent();
        }

        public void ApplyLanguageSettings()
        {

        }

        private void frmSelectDatabase_Load(object sender, EventArgs e)
        {
            this.Name = @"frmSelectDatabase";
            LoadFileSelectionControl();
        }

        /// <summary>
        /// Utility.IsSourceFileChanged is raised by frmSelectFile whenever it replaces its source
        /// files; resetting the flag here makes the clear happen once per change.
        /// </summary>
        private void frmSelectDatabase_Activated(object sender, EventArgs e)
        {
            if (Utility.IsSourceFileChanged)
            {
                fileSelectionControl1.ClearSelectedItems();
                Utility.IsSourceFileChanged = false;
            }
        }

        #region File selection

        private void LoadFileSelectionControl()
        {
            fileSelectionControl1.Dock = DockStyle.Fill;
            fileSelectionControl1.BringToFront();

            fileSelectionControl1.PrefFilePath = Utility.PrefFilePath;
            fileSelectionControl1.AllowMultipleSelection = false;

            // FileSelectionTypes arrives from the designer resources, and Dictionary.Add throws if
            // it already holds a DevInfoDB key.
            fileSelectionControl1.FileSelectionTypes.Add(MRUKey.DevInfoDB, new DIFileInfo("Database", ".mdb", MRUKey.DevInfoDB));
            fileSelectionControl1.LoadFileSelectionControl();
            fileSelectionControl1.ShowCounts();
        }

        #endregion

        /// <summary>
        /// A move to the file step skips validation and drops the database objects only when
        /// nothing is picked. Any other target must pass CheckNSetGlobalVariables. A move to
        /// frmProcess also needs an area, otherwise the wizard is sent to frmArea1.
        /// </summary>
        private void frmSelectDatabase_DAFormFormSelectionChanged(ref string formName, DevInfo.Lib.DI_LibWizForm.NavigateArgs e)
        {
            bool cancel = true;
            if (formName.ToUpper() == @"frmSelectFile".ToUpper())
            {
                if (fileSelectionControl1.GetSelectedFiles().Count == 0)
                {
                    Utility.ClearDatabaseObjects();
                }
            }
            else if (CheckNSetGlobalVariables())
            {
                if (formName.ToUpper() == @"frmProcess".ToUpper() && string.IsNullOrEmpty(Utility.SelectedAreasID))
                {
                    LanguageStrings.ShowMessageBox(LanguageStrings.SelectArea, false);
                    e.Cancel = true;
                    WizFormsCollection.ShowForm("frmArea1");
                }
            }
            else
            {
                e.Cancel = cancel;
            } 
        }

        private void frmSelectDatabase_DAFormPreviousClicked(ref DevInfo.Lib.DI_LibWizForm.NavigateArgs e)
        {
            // The result of the check is ignored here, so going back is never blocked.
            if (fileSelectionControl1.GetSelectedFiles().Count > 0)
            {
                CheckNSetGlobalVariables();
            }
            else
            {
                Utility.ClearDatabaseObjects();
            }
        }

        private void frmSelectDatabase_DAFormCancelClicked(ref DevInfo.Lib.DI_LibWizForm.NavigateArgs e)
        {
            Utility.CloseApplication(true);
        }

        private void frmSelectDatabase_DAFormNextClicked(ref DevInfo.Lib.DI_LibWizForm.NavigateArgs e)
        {
            e.Cancel = !CheckNSetGlobalVariables();
        }

        /// <summary>
        /// Returns true when the control accepts the pick through CheckNUpdateDatabaseSchema. Paths
        /// compare case-insensitively, so picking the same file again keeps the loaded objects. A
        /// new path clears the old objects, stores the path and then loads the objects, in that
        /// order. A rejected pick clears the objects.
        /// </summary>
        private bool CheckNSetGlobalVariables()
        {
            bool retValue = false;
            string selectedDBPath = string.Empty;

            try
            {
                Cursor = Cursors.WaitCursor;
                if (fileSelectionControl1.CheckNUpdateDatabaseSchema())
                {
                    // Multiple selection is off, so the first selected file is the pick.
                    selectedDBPath = fileSelectionControl1.GetSelectedFiles()[0];
                    if (Utility.DBFileNameWPath.ToUpper() != selectedDBPath.ToUpper())
                    {
                        Utility.ClearDatabaseObjects();
                        Utility.DBFileNameWPath = selectedDBPath;

                        Utility.SetDatabaseObjects();
                    }
                    retValue = true;
                }
                else
                {
                    Utility.ClearDatabaseObjects();
                }
            }
            finally
            {
                // The finally block restores the cursor even when loading throws.
                Cursor = Cursors.Default;
            }
            return retValue;
        }
    }
}
