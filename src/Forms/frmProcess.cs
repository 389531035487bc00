/*
 * Runs the final wizard step, which turns the selected source workbook into profile files. On each
 * showing it asks for an output folder, then starts a BackgroundWorker whose DoWork copies the
 * source to a temp file and calls Profiles.GenerateProfiles, while a modal progress dialog holds
 * the UI thread. Callbacks from Profiles run on the worker thread. They store names in fields and
 * call ReportProgress with a code: -1 sets up the bar, -2 reports a rule, 0 carries a new file
 * path, and any other value is a step. Worker_ProgressChanged turns these codes into dialog and
 * list updates on the UI thread, and completion closes the dialog and enables Finish.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevInfo.Lib.DI_LibBAL.Utility;
using DevInfo.Lib.DI_LibDAL.Connection;
using DevInfo.Lib.DI_LibDAL.Queries;
using DevInfo.Lib.DI_LibProfiles;
using DevInfo.Lib.DI_LibWizForm;
using DevInfo.UC.DI_UCProgessControl;
using DevInfo.UC.DI_UCRTLControl;
using di_Profile_Admin.Common;
using Microsoft.VisualBasic;
using System.Diagnostics;

namespace di_Profile_Admin.Forms
{
    public partial class frmProcess : WizForm
    {  
        /// <summary>
        /// Created afresh by InitializeWorker on every run. The Profiles callbacks report through
        /// whichever instance is current, so it must be assigned before RunWorkerAsync.
        /// </summary>
        private System.ComponentModel.BackgroundWorker Worker;
        /// <summary>
        /// Set from the worker thread by ExlDashboard_InitializeProgressBar and read on the UI
        /// thread when the -1 code arrives. ResetProgessBar also uses it as the upper bound for bar
        /// values.
        /// </summary>
        int ProgressBarMaxValue = 0;
        /// <summary>
        /// Modal dialog shown by ProcessProfileFiles. It is set to null after each run and
        /// recreated there on the next one.
        /// </summary>
        private DevInfo.UC.DI_UCProgessControl.ProgressFrom FormProgress = new DevInfo.UC.DI_UCProgessControl.ProgressFrom();
        # region "GlobalVariable"
        /// <summary>
        /// These three are written by Profiles callbacks on the worker thread just before
        /// ReportProgress, and read in ResetProgessBar on the UI thread. A label therefore shows
        /// whatever value the field holds when the report is handled.
        /// </summary>
        string CurrentAreaName = string.Empty;
        string CurrentDataSheetName = string.Empty;
        string CurrentRule = string.Empty;
        string CurrentProfilePath = string.Empty;
        private string ProfileText = string.Empty;
        private string DataSheetText = string.Empty;
        private bool IsProfileProcessStarted = false;
        #endregion

       
        public frmProcess()
        {
            InitializeComponent();
        }

        private void frmProcess_Load(object sender, EventArgs e)
        {
            // Repaints, lets queued messages run, and repaints again, so the step is drawn before
            // the border is removed and the header text is set.
            this.Refresh();
            System.Windows.Forms.Application.DoEvents();
            this.Refresh();
            this.FormBorderStyle = FormBorderStyle.None;
            ApplyUserPreferences();
        }


        private void frmProcess_Activated(object sender, EventArgs e)
        {
            // Activated fires each time the form regains focus (a dialog closed, the user came back
            // from another window), so only the first activation after the step is shown clears
            // the file list, asks for the folder and generates.
            if (IsProfileProcessStarted)
            {
                return;
            }
            // Set before any work starts, so activations caused by the folder dialog or the
            // progress dialog closing return early.
            IsProfileProcessStarted = true;
            this.Cursor = Cursors.WaitCursor;
            this.lstFile.Items.Clear();
            this.lstFile.Refresh();
            // Blocks here until the progress dialog closes, which happens when the worker
            // completes.
            ProcessProfileFiles();
            this.Cursor = Cursors.Default;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Leaving the step lets the next showing run again.
            if (!this.Visible)
            {
                IsProfileProcessStarted = false;
            }
            base.OnVisibleChanged(e);
        }

        private void frmProcess_DAFormCancelClicked(ref NavigateArgs e)
        {
             // Cancel exits the application at once with true, while Finish saves the template
             // first and passes false.
             Utility.CloseApplication(true);
        }

        private void frmProcess_DAFormFinishClicked(ref NavigateArgs e)
        {
            Utility.UpdateTemplatefile(false);
            Utility.CloseApplication(false);
        }

        private void frmProcess_DAFormPreviousClicked(ref NavigateArgs e)
        {
            this.Cursor = Cursors.Default;
        }
        #region "ViewSetting file Language Munipulation"
        private void ApplyUserPreferences()
        {
            // Localized text is used only when the language file exists on disk and loads.
            // Otherwise fixed English strings fill the column header and the two labels.
            if (File.Exists(DevInfo.Lib.DI_LibBAL.Utility.DICommon.LangaugeFileNameWithPath) && DILanguage.GetLanguageFile() != null)
            {
                ProfileText = DILanguage.GetLanguageString("PROFILE");
                DataSheetText = DILanguage.GetLanguageString("SPREADSHEET");
                this.lstFile.Columns[0].Text = DILanguage.GetLanguageString("LOCATION");
            }
            else
            {
                ProfileText = "Profile";
                DataSheetText = "SpreadSheet";
                this.lstFile.Columns[0].Text = "Location";
            }
        }

        #endregion

       

        #region Process Profile Files

        /// <summary>
        /// initialize worker object
        /// </summary>
        private void InitializeWorker()
        {
            // Each run gets a new worker, so its handlers are subscribed exactly once instead of
            // piling up on a reused instance.
            this.Worker = new System.ComponentModel.BackgroundWorker();
            this.Worker.DoWork += new DoWorkEventHandler(this.Worker_DoWork);
            this.Worker.ProgressChanged += new ProgressChangedEventHandler(this.Worker_ProgressChanged);
            this.Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.Worker_RunWorkerCompleted);
            // ReportProgress throws unless WorkerReportsProgress is true, and every callback below
            // depends on it.
            this.Worker.WorkerReportsProgress = true;
            this.Worker.WorkerSupportsCancellation = true;
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            FormProgress.HideProgressbar();
            FormProgress.Close();
            // After the first run FormProgress is null, so ProcessProfileFiles creates a new
            // dialog the next time the step is shown.
            FormProgress = null;
            // Finish becomes available only after generation has ended, whether it succeeded or
            // GenerateProfile showed an error.
            this.EnableFinishButton = true;
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The percentage works as a message code: -1 sets up the bar, 0 carries a finished
            // file path in UserState, and every other value, including -2 for a rule update, goes
            // to ResetProgessBar.
            if (e.ProgressPercentage == -1)//to initialize the progress Bar
            {
                InitializeProgressBar();
            }
            else if (e.ProgressPercentage == 0)
            {
                CurrentProfilePath = Convert.ToString(e.UserState);
                // The path is listed and then cleared, so a report with an empty path adds
                // nothing.
                RefreshListView();
            }
            else
            {            
                ResetProgessBar(e.ProgressPercentage);               
            }
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a pool thread. Exceptions from generation are caught inside GenerateProfile
            // and shown there, so DoWork itself ends normally.
            GenerateProfile();

        }

        /// <summary>
        /// Process profile files and show status
        /// </summary>
        private void ProcessProfileFiles()
        {
            // If the folder dialog is cancelled, nothing is generated and only the cursor is
            // reset.
            if (GetOutputFolderPath())
            {
                this.Cursor = Cursors.WaitCursor;
                //update Template file for user selection
                Utility.UpdateTemplatefile(false);
                InitializeWorker();
                // The worker starts before the dialog is shown. ShowDialog then blocks this method
                // while still pumping messages, so ProgressChanged and RunWorkerCompleted can run
                // and close the dialog.
                this.Worker.RunWorkerAsync();
                try
                {
                    if (FormProgress != null)
                    {
                        FormProgress.ShowDialog();
                    }
                    else
                    {
                        FormProgress = new ProgressFrom();
                        FormProgress.ShowDialog();
                    }
                }
                catch (Exception)
                {
                }
                // Reached after the dialog closes, or after an exception from showing it is
                // swallowed. The flag is therefore set whether or not any files were produced.
                Utility.IsProcessCompleted = true;
            }
            this.Cursor = Cursors.Default;
        }
       /// <summary>
       /// this method will initialize the progressbar 
       /// </summary>
        private void InitializeProgressBar()
        {
           // Starts the bar at 0, using the maximum that Profiles reported just before sending the
           // -1 code.
           FormProgress.RunProgressBar(0, ProgressBarMaxValue);
        }

        /// <summary>
        /// this method will describe current action 
        /// </summary>
        /// <param name="CurrentProgressValue"></param>
        private void ResetProgessBar(int CurrentProgressValue)
        {
            //to handle current rule report values
            if (CurrentProgressValue == -2)
            {
                // The -2 code only updates the rule line, and an empty rule leaves the previous
                // text in place.
                if (!string.IsNullOrEmpty(CurrentRule))
                {
                   FormProgress.Row3.Text = "Rule:  " + this.CurrentRule;
                   
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(this.CurrentAreaName))
                {
                    FormProgress.Row1.Text = ("Profile:  " + this.CurrentAreaName);
                }
                if (!string.IsNullOrEmpty(this.CurrentDataSheetName))
                {
                   FormProgress.Row2.Text= ("DataSheet:  " + this.CurrentDataSheetName);
                }
                // Each step clears the rule line, so a rule stays visible only until the next step
                // report.
                FormProgress.Row3.Text = string.Empty;
                // Values above the maximum still update the labels but not the bar. With a maximum
                // of 10, for example, a report of 12 leaves the bar where it was.
                if (CurrentProgressValue<= ProgressBarMaxValue)
                {
                   FormProgress.SetProgressBarValue( CurrentProgressValue);
                }
            }
        }

        /// <summary>
        /// this metthod will returns the output path of generating Excel Profile
        /// </summary>
        /// <returns></returns>
        private bool GetOutputFolderPath()
        {
            bool blnResult = false;          
            this.folderBrowserDialog1.Description="Select output folder path ";
            // The chosen folder is stored in Utility.OutputFolderPath only when the user clicks
            // OK.
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                Utility.OutputFolderPath = this.folderBrowserDialog1.SelectedPath;
                blnResult = true;
            }
            return blnResult;
        }

        /// <summary>
        /// This method will generate Excel Profile depending upon user choice
        /// </summary>
        private void GenerateProfile()
        {
            // Starts as the configured temp file name inside the temp folder.
            string tempExcelFile = Utility.TempFolderPath + "\\" + Utility.TempProfileExcelFile;
            var exlDashboard = new Profiles(Utility.DBConnection, Utility.DBQueries);
            exlDashboard.profileGenerated += new Profiles.ShowProgress(this.ExlDashboard_profileGenerated);           
            exlDashboard.InitializeProgressBar += new Profiles.InitializeProgressBarDelegate(this.ExlDashboard_InitializeProgressBar);
            exlDashboard.NotifyProgress += new Profiles.NotifyProgressDelegate(this.ExlDashboard_NotifyProgress);
            exlDashboard.NotifyCurrentRule += new Profiles.NotifyCurrentRuleDelegate(this.ExlDashboard_NotifyCurrentRule);
            try
            {               
                // Only the first key in SourceFiles is processed, because the break ends the loop
                // after one pass. An empty collection generates nothing.
                foreach (string path in Utility.SourceFiles.Keys)
                {
                    if (Path.GetExtension(path).ToLower() == ".xlsx".ToLower())
                    {
                        // An .xlsx source keeps the temp base name but takes the .xlsx extension,
                        // so a base name P.xls becomes P.xlsx. Other sources use the configured
                        // name as it is.
                        tempExcelFile = Utility.TempFolderPath + "\\" + Path.GetFileNameWithoutExtension(tempExcelFile) + ".xlsx";
                    }

                    // File.Copy fails if the target already exists, so any earlier temp copy is
                    // removed first.
                    if (File.Exists(tempExcelFile))
                    {
                        File.Delete(tempExcelFile);
                    }

                    File.Copy(path, tempExcelFile);

                    // Clears attributes, such as read-only, that the copy carried over from the
                    // source, so the temp file can be written.
                    File.SetAttributes(tempExcelFile, FileAttributes.Normal);
                    exlDashboard.ProfileTempFolder = Utility.TempFolderPath;
                    // Runs synchronously on the worker thread. Progress reaches the UI only
                    // through the callbacks subscribed above.
                    exlDashboard.GenerateProfiles(tempExcelFile, Utility.SelectedAreasID, Utility.OutputFolderPath, Utility.GeneratePDF);
                    break;
                }
            }
            catch (RulesWorksheetNotFound ex)
            {
                // Both catches show the error through LanguageStrings and let DoWork end normally,
                // so the completed handler still closes the dialog.
                LanguageStrings.ShowErrorMessageBox(ex);
            }
            catch (Exception ex)
            {
                LanguageStrings.ShowErrorMessageBox(ex);
            }            
        }

        #region "Events for profile Genration"
        private void ExlDashboard_NotifyProgress(int CurrentValue, string ProfileName, string DataSheetName)
        {
            // The names are stored before reporting because ReportProgress here passes only the
            // value.
            this.CurrentAreaName = ProfileName;
            this.CurrentDataSheetName = DataSheetName;
            this.Worker.ReportProgress(CurrentValue);
        }

        private void ExlDashboard_NotifyProgress(int CurrentValue)
        {
            
        }

        private void ExlDashboard_NotifyCurrentRule(string CurrentRule)
        {
            this.CurrentRule = CurrentRule;
            this.Worker.ReportProgress(-2);
        }

        private void ExlDashboard_InitializeProgressBar(int MaximumValue)
        {
            // The maximum is stored for the UI thread before the -1 code asks it to set up the
            // bar.
            ProgressBarMaxValue = MaximumValue;
            this.Worker.ReportProgress(-1);//-1 to initialize the progress bar
        }

        /// <summary>
        /// add computer file path to list view
        /// </summary>
        private void ExlDashboard_profileGenerated(string ProfilePath)
        {
            // The path travels with the report, so paths that arrive before the UI runs
            // RefreshListView are each listed.
            this.Worker.ReportProgress(0, ProfilePath);       
        }

        private void RefreshListView()
        {
            if (!string.IsNullOrEmpty(CurrentProfilePath))
            {
                // Each path becomes one list row, in the order the paths arrive.
                this.lstFile.Items.Add(CurrentProfilePath);               
                this.lstFile.Refresh();
                CurrentProfilePath = string.Empty;
            }
        }
        #endregion

        #endregion

    }
}
