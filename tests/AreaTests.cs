/*
 * Checks step 4 of the wizard, the area tree on frmArea1. Each test builds a fresh folder and
 * sample database, walks the wizard up to step 4, and ticks tree nodes by their node names. It
 * then clicks the step's buttons and checks several things: the static Utility state, the template
 * model's area blocks, which step Wizard shows, and the texts of any message boxes raised. Query
 * reads the SQLite database directly, so the tree can be compared with the Area table or a second
 * database can be altered. DialogButtons answers file dialogs and message boxes from a timer while
 * a modal dialog holds the message loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevInfo.Lib.DI_LibBAL.Utility;
using DevInfo.UC.DI_UCProgessControl;
using DevInfo.UC.DI_UCTreeSelectionControl;
using di_Profile_Admin.Common;
using di_Profile_Admin.Forms;
using Mono.Data.Sqlite;
using Xunit;

namespace Tests
{
    public class AreaTests
    {
        /// <summary>
        /// Steps 1 to 3 done with a copy of the example template and the database: step 4 is shown.
        /// </summary>
        internal static void ThroughStep3(string folder, string database)
        {
            // The template copy is made before step 2 runs, so any save writes into this folder
            // only. Next on the mapping form (step 3) then leaves step 4 shown.
            Wizard.ThroughStep2(folder, TestSupport.CopyTemplate(folder), database);
            TestSupport.Click(Wizard.Step<frmMapping>(), "btnNext");
        }

        /// <summary>
        /// Nodes are found by Name at any depth, and only the first match is changed. A name with
        /// no node throws, because index 0 of an empty array is out of range.
        /// </summary>
        internal static void Tick(bool check, params string[] nids)
        {
            foreach (string nid in nids)
            {
                Tree().Nodes.Find(nid, true)[0].Checked = check;
            }
        }

        /// <summary>
        /// The rows of an SQL query on the database, their columns joined by '|' (numbers as "R").
        /// </summary>
        internal static List<string> Query(string database, string sql)
        {
            List<string> rows = new List<string>();
            // The same helper also runs statements such as UPDATE. ExecuteReader executes them and
            // they return no rows, so the list comes back empty.
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + database))
            {
                connection.Open();
                using (SqliteCommand command = new SqliteCommand(sql, connection))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string[] values = new string[reader.FieldCount];
                        for (int i = 0; i < values.Length; i++)
                        {
                            // Doubles use round-trip format with the invariant culture, so the
                            // text does not depend on the machine's locale. Everything else goes
                            // through Convert.ToString, which turns a database null into empty
                            // text.
                            values[i] = reader[i] is double ? ((double)reader[i]).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(reader[i]);
                        }
                        // A row of Area_NId 12 with parent -1 becomes "12|-1".
                        rows.Add(string.Join("|", values));
                    }
                }
            }
            return rows;
        }

        private static TreeView Tree()
        {
            // Reads the private tree-selection control of the frmArea1 that Wizard currently
            // holds. A step rebuilt after a database change is therefore seen as well.
            return TestSupport.Field<TreeSelectionControl>(Wizard.Step<frmArea1>(), "areaTreeSelectionControl").DITreeControl;
        }

        private static List<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            // Collects nodes depth first, with each parent before its children, so Ticked lists
            // names in tree order.
            List<TreeNode> all = new List<TreeNode>();
            foreach (TreeNode node in nodes)
            {
                all.Add(node);
                all.AddRange(AllNodes(node.Nodes));
            }
            return all;
        }

        private static List<string> Ticked()
        {
            return AllNodes(Tree().Nodes).FindAll(node => node.Checked).ConvertAll(node => node.Name);
        }

        [Fact]
        public void NextWithTickedAreasStoresTheirIdsAndChildBlocksAndShowsStep5()
        {
            string folder = TestSupport.NewFolder();
            string database = TestSupport.BuildSampleDatabase(folder);
            ThroughStep3(folder, database);
            Assert.IsType<frmArea1>(Wizard.Shown());
            List<string> areas = Query(database, "SELECT Area_NId, Area_Parent_NId FROM Area");
            // Root nodes are written with parent "-1". Matching the Area rows therefore needs top
            // areas stored with Area_Parent_NId -1.
            List<string> shown = AllNodes(Tree().Nodes).ConvertAll(node => node.Name + "|" + (node.Parent == null ? "-1" : node.Parent.Name));
            areas.Sort();
            shown.Sort();
            // Both lists are sorted, so the check holds whatever the display order is. It requires
            // exactly one node per area, under the same parent.
            Assert.Equal(areas, shown);

            // Area 40 is ticked before 12, yet the stored list below is "12,40", so the order of
            // ticking does not decide the order stored.
            Tick(true, "40", "12");
            using (Dialogs dialogs = new Dialogs(DialogResult.Cancel))
            {
                TestSupport.Click(Wizard.Step<frmArea1>(), "btnNext");
                Assert.DoesNotContain(LanguageStrings.SelectArea, dialogs.Texts);
            }

            // The ids are joined by commas with no spaces.
            Assert.Equal("12,40", Utility.SelectedAreasID);
            // Each ticked area id maps to its block ids, joined by commas.
            Assert.Equal(new Dictionary<int, string> { { 12, "IND012001,IND012002" }, { 40, "IND040001" } }, Utility.ProfileTemplateFile.AreaBlockIds);
            Assert.IsType<frmProcess>(Wizard.Shown());
        }

        [Fact]
        public void NextWithNothingTickedSaysSelectAreaAndStays()
        {
            string folder = TestSupport.NewFolder();
            ThroughStep3(folder, TestSupport.BuildSampleDatabase(folder));

            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                TestSupport.Click(Wizard.Step<frmArea1>(), "btnNext");
                Assert.Equal(new[] { "Select area" }, dialogs.Texts);
            }
            Assert.IsType<frmArea1>(Wizard.Shown());
            // Refusing Next leaves the id list empty rather than keeping an older value.
            Assert.Equal(string.Empty, Utility.SelectedAreasID);
        }

        [Fact]
        public void PreviousKeepsTheTicksOrNoneWithoutAMessage()
        {
            string folder = TestSupport.NewFolder();
            ThroughStep3(folder, TestSupport.BuildSampleDatabase(folder));
            Tick(true, "40");

            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                TestSupport.Click(Wizard.Step<frmArea1>(), "btnPrevious");
                // Previous also stores the ticks, and coming forward again ticks the same nodes.
                Assert.Equal("40", Utility.SelectedAreasID);
                TestSupport.Click(Wizard.Step<frmMapping>(), "btnNext");
                Assert.Equal(new[] { "40" }, Ticked());

                Tick(false, "40");
                TestSupport.Click(Wizard.Step<frmArea1>(), "btnPrevious");
                // With nothing ticked, Previous raises no message and still goes back. Both the
                // shown step and the empty id list below confirm this.
                Assert.Empty(dialogs.Texts);
            }
            Assert.IsType<frmMapping>(Wizard.Shown());
            Assert.Equal(string.Empty, Utility.SelectedAreasID);
        }

        [Fact]
        public void AnotherDatabaseReloadsTheTree()
        {
            string folder = TestSupport.NewFolder();
            string database = TestSupport.BuildSampleDatabase(folder);
            // The second database is a byte copy in another folder, so only the area name differs
            // from the first.
            string other = Path.Combine(TestSupport.NewFolder(), "other.mdb");
            File.Copy(database, other);
            // Renames area 40 only in the copy. Query returns no rows for an UPDATE.
            Query(other, "UPDATE Area SET Area_Name = 'Southern' WHERE Area_NId = 40");
            ThroughStep3(folder, database);
            Tick(true, "40");

            TestSupport.Click(Wizard.Step<frmArea1>(), "btnPrevious");
            TestSupport.Click(Wizard.Step<frmMapping>(), "btnPrevious");
            // Going back to database selection and choosing the copy makes step 4 rebuild its tree
            // from it. The new name below and the lost tick show the rebuild.
            Wizard.Choose(Wizard.Step<frmSelectDatabase>(), other);
            TestSupport.Click(Wizard.Step<frmSelectDatabase>(), "btnNext");
            TestSupport.Click(Wizard.Step<frmMapping>(), "btnNext");

            Assert.StartsWith("Southern", Tree().Nodes.Find("40", true)[0].Text);
            Assert.Empty(Ticked());
        }

        [Fact]
        public void SerializedTicksComeBackAndAFileOfOtherXmlGivesTheOpenErrorAndKeepsThem()
        {
            // As Program.Main does when the language file is beside the program.
            DILanguage.Open(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language", "English.xml"));
            // Without the language file loaded, the open-error text below could not be compared.
            string folder = TestSupport.NewFolder();
            ThroughStep3(folder, TestSupport.BuildSampleDatabase(folder));
            string selection = Path.Combine(folder, "selection.xml");
            string otherXml = Path.Combine(folder, "other.xml");
            // This is well-formed XML but not a saved selection, so it drives the open-error path.
            File.WriteAllText(otherXml, "<Areas><Area>40</Area></Areas>");
            Tick(true, "12", "401");

            // The save dialog gets the selection path typed in and Save pressed. Serialize writes
            // the ticks 12 and 401.
            using (DialogButtons dialogs = new DialogButtons(selection))
            {
                TestSupport.Click(Wizard.Step<frmArea1>(), "btnSerialize");
            }
            Tick(false, "12", "401");
            // The ticks are changed before loading, so restoring the saved ones is visible: 40
            // must be cleared.
            Tick(true, "40");
            using (DialogButtons dialogs = new DialogButtons(selection))
            {
                TestSupport.Click(Wizard.Step<frmArea1>(), "btnDeserialize");
                Assert.Empty(dialogs.Texts);
            }
            // Deserialize replaces the ticks rather than adding to them.
            Assert.Equal(new[] { "12", "401" }, Ticked());

            using (DialogButtons dialogs = new DialogButtons(otherXml))
            {
                TestSupport.Click(Wizard.Step<frmArea1>(), "btnDeserialize");
                Assert.Equal(new[] { "The file could not be opened" }, dialogs.Texts);
            }
            // A refused file leaves the current ticks as they were.
            Assert.Equal(new[] { "12", "401" }, Ticked());
        }

        [Fact]
        public void GeneratePdfCheckBoxSetsTheOption()
        {
            string folder = TestSupport.NewFolder();
            ThroughStep3(folder, TestSupport.BuildSampleDatabase(folder));
            // Controls.Find searches nested containers too.
            CheckBox pdf = (CheckBox)Wizard.Step<frmArea1>().Controls.Find("chkPDF", true)[0];
            Assert.Equal("Generate PDF", pdf.Text);

            // The option changes as soon as the box changes, without pressing Next.
            pdf.Checked = true;
            Assert.True(Utility.GeneratePDF);
            pdf.Checked = false;
            Assert.False(Utility.GeneratePDF);
        }

        [Fact]
        public void JumpingToStep5WithoutAreasSaysSelectAreaAndShowsStep4()
        {
            string folder = TestSupport.NewFolder();
            Wizard.ThroughStep2(folder, TestSupport.CopyTemplate(folder), TestSupport.BuildSampleDatabase(folder));
            // The step list is the second control of the main form. Index i shows step i+1, so 3
            // is step 4 and 4 is step 5.
            ListBox steps = (ListBox)Utility.mdi.Controls[1];

            // Jumps start from steps 3, 1, 2 and 4. The assertion on the next line shows the list
            // accepted each move.
            foreach (int from in new[] { 2, 0, 1, 3 })
            {
                steps.SelectedIndex = from;
                Assert.Equal(from, steps.SelectedIndex);
                using (Dialogs dialogs = new Dialogs(DialogResult.OK))
                {
                    steps.SelectedIndex = 4;
                    Assert.Equal(new[] { "Select area" }, dialogs.Texts);
                }
                Assert.IsType<frmArea1>(Wizard.Shown());
                // After refusing, the list itself is set back to step 4, not just the shown form.
                Assert.Equal(3, steps.SelectedIndex);
            }
        }

        /// <summary>
        /// Answers an open, save or folder dialog by typing the file (if any) into its name box and
        /// pressing its Open, Save or OK button, and message boxes with OK, keeping their texts. The
        /// progress dialog is left to the program, but closed after a minute so that a hang fails.
        /// </summary>
        internal sealed class DialogButtons : IDisposable
        {
            /// <summary>
            /// Text of each message box answered, in order.
            /// </summary>
            internal readonly List<string> Texts = new List<string>();
            /// <summary>
            /// A Windows Forms timer, so ticks run on the UI thread while a modal dialog pumps
            /// messages.
            /// </summary>
            private readonly Timer Watch = new Timer();
            /// <summary>
            /// Dialogs pressed once already; a second press on any of them cancels.
            /// </summary>
            private readonly List<Form> Pressed = new List<Form>();
            /// <summary>
            /// The dialog whose press is queued but not yet run, so later ticks do not queue it
            /// again.
            /// </summary>
            private Form Scheduled;
            /// <summary>
            /// Ticks seen while the progress form is topmost. 1200 ticks at 50 ms is one minute.
            /// </summary>
            private int ProgressTicks = 0;

            internal DialogButtons(string file)
            {
                this.Watch.Interval = 50;
                this.Watch.Tick += delegate
                {
                    // Only the topmost modal form is answered.
                    Form form = null;
                    // Scans OpenForms in order and keeps the last modal form found.
                    foreach (Form one in Application.OpenForms)
                    {
                        form = one.Modal ? one : form;
                    }
                    // A form counts as a message box when it has a non-public instance field named
                    // msgbox_text. Setting DialogResult closes it as OK.
                    FieldInfo text = form == null ? null : form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        this.Texts.Add(Convert.ToString(text.GetValue(form)));
                        form.DialogResult = DialogResult.OK;
                    }
                    else if (form is ProgressFrom && ++this.ProgressTicks > 1200)
                    {
                        this.Texts.Add("progress dialog left open");
                        form.Close();
                    }
                    else if (form != null && !(form is ProgressFrom) && form != this.Scheduled)
                    {
                        // Pressed later, outside this tick: a message box that the press opens needs the
                        // timer. A dialog still open after one press (its file refused) is cancelled.
                        Form dialog = form;
                        // Marked before queueing, because the press runs later and further ticks
                        // may arrive in between.
                        this.Scheduled = dialog;
                        // BeginInvoke runs the press after this tick returns, so a message box
                        // opened by the press can still be answered by later ticks.
                        dialog.BeginInvoke((MethodInvoker)delegate
                        {
                            bool again = this.Pressed.Contains(dialog);
                            this.Pressed.Add(dialog);
                            this.Scheduled = null;
                            // First press: types the file and presses OK. A repeat press on the
                            // same dialog passes no file and presses Cancel.
                            Press(dialog, again ? null : file, again ? "Cancel" : "OK");
                        });
                    }
                };
                this.Watch.Start();
            }

            private static void Press(Form form, string file, string button)
            {
                // Writes the file into every control of exact type ComboBox with DropDown style,
                // which the name box is taken to be; subclasses are skipped.
                foreach (Control control in form.Controls)
                {
                    if (file != null && control.GetType() == typeof(ComboBox) && ((ComboBox)control).DropDownStyle == ComboBoxStyle.DropDown)
                    {
                        control.Text = file;
                    }
                }
                foreach (Control control in form.Controls)
                {
                    // Clicks the first matching button only. "OK" also matches Open or Save, and
                    // when nothing matches no button is pressed.
                    if (control is Button && (control.Text == button || (button == "OK" && (control.Text == "Open" || control.Text == "Save"))))
                    {
                        ((Button)control).PerformClick();
                        return;
                    }
                }
            }

            public void Dispose()
            {
                // Stopped before disposal so that no tick runs on a disposed watcher.
                this.Watch.Stop();
                this.Watch.Dispose();
            }
        }
    }
}
