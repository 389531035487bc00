/*
 * Helpers for tests that copy the repository's example template and build a SQLite sample database
 * in a new temporary folder per test, reach the program's private members by reflection, and drive
 * its wizard. Wizard.Start resets the static Utility state before it builds the main form.
 * ThroughStep2 then calls Choose and Click in order to reach step 3. Dialogs answers modal forms
 * from a timer while a test runs. Parallel runs are turned off, so tests never overlap on the
 * shared static state or the open form list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Example files in a fresh folder per test, and reflection access to the program's private members.
    /// </summary>
    internal static class TestSupport
    {
        internal static string RepoPath(string relative)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs from the test binaries until a folder holding "example" appears; at the root
            // GetDirectoryName returns null and Path.Combine then throws ArgumentNullException.
            while (!Directory.Exists(Path.Combine(folder, "example")))
            {
                folder = Path.GetDirectoryName(folder);
            }
            return Path.Combine(folder, relative);
        }

        internal static string NewFolder()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call gets a separate
            // folder.
            string folder = Path.Combine(Path.GetTempPath(), "profiletests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        internal static string CopyTemplate(string folder)
        {
            string file = Path.Combine(folder, "template.xls");
            // File.Copy does not overwrite, so a second copy into the same folder throws.
            File.Copy(RepoPath("example/template.xls"), file);
            return file;
        }

        internal static string BuildSampleDatabase(string folder)
        {
            string file = Path.Combine(folder, "sample.mdb");
            // SQLite creates the file on Open when it is missing; the ".mdb" name does not change
            // the format.
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
            {
                connection.Open();
                using (SqliteCommand command = new SqliteCommand(File.ReadAllText(RepoPath("example/sample.sql")), connection))
                {
                    command.ExecuteNonQuery();
                }
            }
            return file;
        }

        internal static object Call(object target, string method, params object[] args)
        {
            // A Type as target means a static method, and a null instance is then passed to
            // Invoke.
            Type type = target as Type ?? target.GetType();
            // The lookup is by name only, so an overloaded method throws AmbiguousMatchException
            // and a missing one gives null, which fails at Invoke.
            MethodInfo info = type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            try
            {
                return info.Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the method's own exception so tests can assert on its type.
                throw ex.InnerException;
            }
        }

        internal static T Field<T>(object target, string name)
        {
            // Covers instance fields of the runtime type; private fields declared only in a base
            // class are not found.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// Searches nested controls and takes the first match; no match throws
        /// IndexOutOfRangeException.
        /// </summary>
        internal static void Click(Control form, string buttonName)
        {
            ((Button)form.Controls.Find(buttonName, true)[0]).PerformClick();
        }
    }

    /// <summary>
    /// Answers every modal dialog (message boxes included) with one reply while it is alive, and
    /// keeps the texts they showed.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        internal readonly List<string> Texts = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so it still fires while a modal dialog
        /// runs its own message loop.
        /// </summary>
        private readonly Timer Watch = new Timer();

        internal Dialogs(DialogResult reply)
        {
            this.Watch.Interval = 50;
            this.Watch.Tick += delegate
            {
                // Copies the list first, because setting DialogResult closes the form and changes
                // OpenForms during the loop.
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    if (form.Modal)
                    {
                        // Forms with a private msgbox_text field record its value; other forms
                        // record their caption.
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        this.Texts.Add(text == null ? form.Text : Convert.ToString(text.GetValue(form)));
                        // Setting DialogResult on a modal form ends its ShowDialog with this
                        // reply.
                        form.DialogResult = reply;
                    }
                }
            };
            this.Watch.Start();
        }

        public void Dispose()
        {
            this.Watch.Stop();
            this.Watch.Dispose();
        }
    }
}

namespace Tests
{
    using di_Profile_Admin;
    using di_Profile_Admin.Common;
    using di_Profile_Admin.Forms;
    using DevInfo.Lib.DI_LibWizForm;
    using DevInfo.UC.DI_UCFileSelectionControl;
    using System.IO;

    /// <summary>
    /// The program's wizard set up as Program.Main does it, without the message loop.
    /// </summary>
    internal static class Wizard
    {
        internal static frmMain Start(string folder)
        {
            // Utility is static and outlives each test, so its files, flags and template are
            // cleared first.
            Utility.SourceFiles.Clear();
            Utility.ClearDatabaseObjects();
            Utility.IsSourceFileChanged = false;
            Utility.IsDatabaseFileChanged = false;
            Utility.ProfileTemplateFile = null;
            Utility.TempFolderPath = Path.Combine(folder, "Temp");
            Directory.CreateDirectory(Utility.TempFolderPath);
            Utility.mdi = new frmMain();
            // Calls a private static method of Program by reflection to add the step forms as
            // Program.Main does.
            TestSupport.Call(typeof(Program), "InsertFormsNSetLanguageFile");
            Utility.mdi.Show();
            return Utility.mdi;
        }

        internal static T Step<T>() where T : WizForm
        {
            // Finds the step by its Name, which must equal its class name; gives null when absent.
            foreach (Control control in Utility.mdi.Controls.Find(typeof(T).Name, true))
            {
                return (T)control;
            }
            return null;
        }

        internal static WizForm Shown()
        {
            // Checks the steps in wizard order and returns the first visible one; a missing step
            // throws.
            foreach (string name in new[] { "frmSelectFile", "frmSelectDatabase", "frmMapping", "frmArea1", "frmProcess" })
            {
                Control step = Utility.mdi.Controls.Find(name, true)[0];
                if (step.Visible)
                {
                    return (WizForm)step;
                }
            }
            return null;
        }

        internal static void Choose(WizForm step, string file)
        {
            // Goes through the private file selection control, as a user's pick would.
            TestSupport.Field<FileSelectionControl>(step, "fileSelectionControl1").AddFile(file);
        }

        /// <summary>
        /// Steps 1 and 2 done with the example template and the sample database: step 3 is shown.
        /// </summary>
        internal static void ThroughStep2(string folder, string template, string database)
        {
            Start(folder);
            Choose(Step<frmSelectFile>(), template);
            TestSupport.Click(Step<frmSelectFile>(), "btnNext");
            Choose(Step<frmSelectDatabase>(), database);
            TestSupport.Click(Step<frmSelectDatabase>(), "btnNext");
        }
    }
}
