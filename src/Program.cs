/*
 * Entry point: stops when another process with the same name is running, then resolves the
 * application paths into Utility and creates the main form. It then loads the language file and
 * registers the five wizard steps, sets the global color from the user preferences, makes sure the
 * temp folder exists and runs the main form. Paths must be set before the language file and forms
 * are loaded, and Utility.mdi must exist before WizFormsCollection.LoadForms receives it.
 */
using System;
using System.Windows.Forms;
using di_Profile_Admin.Common;
using DevInfo.Lib.DI_LibBAL.Utility;
using DevInfo.UC.Common;
using UserPref = DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference;
using System.IO;
using System.Xml;
using System.Diagnostics;
using DevInfo.Lib.DI_LibWizForm;

namespace di_Profile_Admin
{
    static class Program
    {
        /// <summary>
        /// Windows Forms and Excel automation need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
           // Single instance check
           if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
           {
               // The count includes this process, so more than one means another copy is running;
               // this one ends without showing any form.
               Application.ExitThread();
               Application.Exit();
           }
           else
           {
                DICommon.ApplicationName = Utility.ApplicationName;
                // Must come before the Path.Combine calls below, because they use Applicationpath.
                SetApplicationPath();

                //Add path of temp, graphics, and pref.xml in common utilities class

                Utility.TempFolderPath = Path.Combine(Utility.Applicationpath, Utility.TempFolder);
                Utility.PrefFilePath = Path.Combine(Utility.Applicationpath, Utility.DA_APP_PREF_FILE);
                Utility.GraphicsFolderPath = Path.Combine(Utility.Applicationpath, "graphics");

                // Created before the wizard forms are loaded, because LoadForms is given this
                // form.
                Utility.mdi = new Forms.frmMain();

                InsertFormsNSetLanguageFile();

                try
                {
                    // This preference path comes from SubApplicationInfo under the startup folder,
                    // not from Utility.PrefFilePath. Any failure in loading or in parsing the
                    // color leaves GlobalColor unchanged.
                    string prefFile = DevInfo.Lib.DI_LibBAL.Utility.SubApplicationInfo.GetPrefFilePath(Application.StartupPath);

                    if (!string.IsNullOrEmpty(prefFile))
                    {
                        UserPref userPref = UserPref.Load(prefFile, Utility.DefaultLanguageFilePath);
                        CommonUtility.GlobalColor = System.Drawing.ColorTranslator.FromHtml(userPref.General.GlobalColor);
                    }
                    else
                    {
                        // Blue is used when no preference file is found.
                        CommonUtility.GlobalColor = System.Drawing.Color.Blue;
                    }
                }
                catch (Exception)
                {
                }

                // If the temp folder cannot be created, the cause is shown and startup continues.
                // Later copies into it through CopyToTemp will then throw.
                try
                {
                    if (!Directory.Exists(Utility.TempFolderPath))
                    {
                        Directory.CreateDirectory(Utility.TempFolderPath);
                    }
                }
                catch (Exception ex)
                {
                    LanguageStrings.ShowErrorMessageBox(ex);
                }

                // Blocks until the main form closes or ExitThread is called.
                Application.Run(Utility.mdi);
           }
        }

        /// <summary>
        /// Resolves the language file from the startup folder and treats any failure as "no
        /// language file". When a file is found, the message box control gets its path, DILanguage
        /// opens it and the shared strings are translated. The same five forms are registered
        /// either way: titles come from the keys DIPROFILES_STEP1 to DIPROFILES_STEP5 when a
        /// language document is loaded, and English titles are used otherwise.
        /// </summary>
        private static void InsertFormsNSetLanguageFile()
        {
            XmlDocument xdDoc = null;
            try
            {
                Utility.DefaultLanguageFilePath = SubApplicationInfo.GetLanguageFilePath(Application.StartupPath);
            }
            catch (Exception)
            {
                Utility.DefaultLanguageFilePath = string.Empty;
            }

            if (!string.IsNullOrEmpty(Utility.DefaultLanguageFilePath))
            {
                // This path is resolved from Utility.Applicationpath, which may be the subfolder,
                // while DefaultLanguageFilePath is resolved from the startup folder.
                DevInfo.UC.DI_UCMessageBoxControl.MessageBoxControl.XmlLanguageFilePath = SubApplicationInfo.GetLanguageFilePath(Utility.Applicationpath);

                DILanguage.Open(Utility.DefaultLanguageFilePath);
                xdDoc = DILanguage.GetLanguageFile();

                //For Translation
                LanguageStrings.UpdateStringsFrmLanguageFile();
            }

            // xdDoc is null when there is no language file or when GetLanguageFile returns null;
            // in that case LoadForms receives null.
            if ((xdDoc == null))
            {
                WizFormsCollection.AddForm("frmSelectFile", "Step 1 - Select file", new Forms.frmSelectFile());
                WizFormsCollection.AddForm("frmSelectDatabase", "Step 2 - Select database", new Forms.frmSelectDatabase());
                WizFormsCollection.AddForm("frmMapping", "Step 3 - Select Mapping", new Forms.frmMapping());
                WizFormsCollection.AddForm("frmArea1", "Step 4 - Select Area", new Forms.frmArea1());
                WizFormsCollection.AddForm("frmProcess", "Step 5 - Process", new Forms.frmProcess());
                WizFormsCollection.LoadForms(xdDoc, Utility.mdi);
            }
            else
            {
                WizFormsCollection.AddForm("frmSelectFile", DILanguage.GetLanguageString("DIPROFILES_STEP1"), new Forms.frmSelectFile());
                WizFormsCollection.AddForm("frmSelectDatabase", DILanguage.GetLanguageString("DIPROFILES_STEP2"), new Forms.frmSelectDatabase());
                WizFormsCollection.AddForm("frmMapping", DILanguage.GetLanguageString("DIPROFILES_STEP3"), new Forms.frmMapping());
                WizFormsCollection.AddForm("frmArea1", DILanguage.GetLanguageString("DIPROFILES_STEP4"), new Forms.frmArea1());
                WizFormsCollection.AddForm("frmProcess", DILanguage.GetLanguageString("DIPROFILES_STEP5"), new Forms.frmProcess());
                WizFormsCollection.LoadForms(xdDoc, Utility.mdi);
            }
        }

        /// <summary>
        /// If the startup folder contains a subfolder named "di Profiles", that subfolder becomes
        /// the application path.
        /// </summary>
        private static void SetApplicationPath()
        {
            // Set Application path
            if (Directory.Exists(Path.Combine(Application.StartupPath, Utility.ApplicationName)))
            {
                Utility.Applicationpath = Path.Combine(Application.StartupPath, Utility.ApplicationName);
            }
            else
            {
                Utility.Applicationpath = Application.StartupPath;
            }
        }
    }
}
