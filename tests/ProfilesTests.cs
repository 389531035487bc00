/*
 * Tests the profile engine end to end against a sample database built for each test. A copy of the
 * example template gets area blocks and rules written through the model, and the engine writes one
 * workbook per area. The cells are read back with NPOI and compared with the records that direct
 * SQL over the sample tables returns for the same conditions, so the expectation never comes from
 * the engine itself. Later tests drive the wizard from the area step into step 5 and Finish, with
 * dialogs answered by a preset result and their texts collected for checks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevInfo.Lib.DI_LibDAL.Connection;
using DevInfo.Lib.DI_LibDAL.Queries;
using DevInfo.Lib.DI_LibProfiles;
using DevInfo.Lib.DI_LibProfiles.BAL;
using di_Profile_Admin.Common;
using di_Profile_Admin.Forms;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using Xunit;
using Place = DevInfo.Lib.DI_LibProfiles.BAL.CellAddressType;
using Show = DevInfo.Lib.DI_LibProfiles.BAL.SelectClauseElementsType;

namespace Tests
{
    public class ProfilesTests
    {
        /// <summary>
        /// SQL fragments over the aliases that Records joins (A, S, I, U, SG, T, L); every fragment
        /// after North starts with " AND " so it can follow any area condition, and area NId 12 is
        /// the area whose profile is written as North.xls.
        /// </summary>
        private const string North = "A.Area_NId = 12";
        private const string Census = " AND S.Source_Name = 'IND_Census_2011'";
        private const string PopTotal = " AND I.Indicator_GId = 'I_POP' AND U.Unit_GId = 'U_NUM' AND SG.Subgroup_Val_GId = 'S_TOT'";
        /// <summary>
        /// The rule-side form of the records that Census plus PopTotal select in SQL; IUS lists
        /// indicator, unit and subgroup GIds in that order, joined by '~', as PopTotal's three
        /// conditions show.
        /// </summary>
        private const string Pop = "SRC=IND_Census_2011;IUS=I_POP~U_NUM~S_TOT";
        private const string PopSql = North + Census + PopTotal;
        private const string LitFemale = " AND I.Indicator_GId = 'I_LIT' AND U.Unit_GId = 'U_PCT' AND SG.Subgroup_Val_GId = 'S_FEM'";
        /// <summary>
        /// Mirrors the defaults set on the Literacy sheet in the where-clause test, so a Literacy
        /// rule with no conditions selects the records of this fragment.
        /// </summary>
        private const string LitDefaults = " AND S.Source_Name = 'IND_Survey_2015' AND T.TimePeriod = '2010'" + LitFemale;

        /// <summary>
        /// Builds the period filter the expected rows use, e.g. In("2010", "2015") gives " AND
        /// T.TimePeriod IN ('2010', '2015')"; argument order has no effect, since Records sorts the
        /// result. The rows expect TR_2010-2005 to take both bounds whichever comes first,
        /// TPAE_2010 every period but 2010 (2005 and 2015 here), MRT_2 the two latest, and $B3 the
        /// period found in cell B3.
        /// </summary>
        private static string In(params string[] periods)
        {
            return " AND T.TimePeriod IN ('" + string.Join("', '", periods) + "')";
        }

        /// <summary>
        /// Sheet, where-clause rows ("Type=condition;..."), the records they select for North (SQL).
        /// Population has no sheet defaults; Literacy's are IND_Survey_2015, 2010 and I_LIT~U_PCT~S_FEM.
        /// </summary>
        private static readonly string[][] Selections =
        {
            new[] { "Population", Pop + ";TP=TPA", PopSql },
            new[] { "Population", Pop + ";TP=TPH_2010", PopSql + In("2010") },
            new[] { "Population", Pop + ";TP=TR_2010-2015", PopSql + In("2010", "2015") },
            new[] { "Population", Pop + ";TP=TR_2010-2005", PopSql + In("2005", "2010") },
            new[] { "Population", Pop + ";TP=TPAE_2010", PopSql + In("2005", "2015") },
            new[] { "Population", Pop + ";TP=MRT_2", PopSql + In("2010", "2015") },
            new[] { "Population", Pop + ";TP=MRT", PopSql + In("2015") },
            new[] { "Population", Pop + ";TP=MRT;TP=TPAE_2015", PopSql + In("2010") },
            new[] { "Population", Pop + ";TP=$B3", PopSql + In("2005") },
            new[] { "Population", Pop + ";TP=TPH_2005;Area=IND040001", "A.Area_ID = 'IND040001'" + Census + PopTotal + In("2005") },
            new[] { "Population", Pop + ";TP=TPH_2005;Area=Area Region", "A.Area_Parent_NId = 12" + Census + PopTotal + In("2005") },
            new[] { "Population", Pop + ";TP=TPH_2005;AreaLevel=District", "L.Area_Level_Name = 'District'" + Census + PopTotal + In("2005") },
            new[] { "Population", Pop + ";TP=TPH_2005;Area=", PopSql + In("2005") },
            new[] { "Population", "IUS=I_POP~U_NUM~S_TOT;TP=TPH_2005", North + PopTotal + In("2005") },
            new[] { "Population", "IUS=I_POP~U_NUM~S_TOT;TP=TPH_2005;SRC=IND_Survey_2015", North + " AND S.Source_Name = 'IND_Survey_2015'" + PopTotal + In("2005") },
            new[] { "Population", "IUS=I_POP~U_NUM~S_TOT;TP=TPH_2005;SRCPart2=Survey", North + " AND S.Source_Name LIKE '%Survey%'" + PopTotal + In("2005") },
            new[] { "Population", "IUS=I_POP~U_NUM~S_TOT;TP=TPH_2005;SRCPart3=2011", North + " AND S.Source_Name LIKE '%2011'" + PopTotal + In("2005") },
            new[] { "Population", "SRC=IND_Census_2011;TP=TPH_2005;IUS=I_LIT~U_PCT~S_FEM", North + Census + LitFemale + In("2005") },
            new[] { "Population", "SRC=IND_Census_2011;TP=TPH_2005;Indicator=I_LIT", North + Census + " AND I.Indicator_Name = 'Literacy rate'" + In("2005") },
            new[] { "Population", "SRC=IND_Census_2011;TP=TPH_2005;Unit=U_NUM", North + Census + " AND U.Unit_Name = 'Number'" + In("2005") },
            new[] { "Population", "SRC=IND_Census_2011;TP=TPH_2005;Subgroup=S_FEM", North + Census + " AND SG.Subgroup_Val = 'Female'" + In("2005") },
            new[] { "Literacy", "", North + LitDefaults },
            new[] { "Literacy", "SRC=IND_Census_2011", North + Census + In("2010") + LitFemale },
            new[] { "Literacy", "SRCPart1=IND", North + In("2010") + LitFemale },
            new[] { "Literacy", "TP=TPA", North + " AND S.Source_Name = 'IND_Survey_2015'" + LitFemale },
            new[] { "Literacy", "Indicator=I_POP", North + " AND S.Source_Name = 'IND_Survey_2015' AND I.Indicator_GId = 'I_POP'" + In("2010") },
            new[] { "Literacy", "Area=IND012001", "A.Area_ID = 'IND012001'" + LitDefaults },
        };

        /// <summary>
        /// Every select-clause element in the column order that Records returns, so a vertical rule
        /// with these elements writes columns B to H in the same "value|period|...|area" order the
        /// expected strings use.
        /// </summary>
        private static readonly Show[] AllElements = { Show.DataValue, Show.TimePeriod, Show.Source, Show.Indicator, Show.Unit, Show.Subgroup, Show.Area };

        /// <summary>
        /// A copy of the example template with the Rules sheet added as step 1 adds it, and the
        /// area blocks and rules written by the model.
        /// </summary>
        private static string Template(string folder, Action<diProfileTemplateFile> rules)
        {
            // Each call takes a fresh copy in the test's folder, so rules written here never reach
            // the shared template.
            string file = TestSupport.CopyTemplate(folder);
            Assert.True(Utility.IsValidWorkBook(file));
            diProfileTemplateFile template = new diProfileTemplateFile(file);
            // Keys are area NIds and values comma-separated area IDs; the Finish test checks that
            // the entry for 12 survives saving.
            template.AreaBlockIds = new Dictionary<int, string> { { 12, "IND012001,IND012002" }, { 40, "IND040001" } };
            // The caller's rules go into the model before UpdateRulesSheet, which writes the model
            // into the copied workbook; the file path, not the model, is what GenerateProfiles is
            // given.
            rules(template);
            template.UpdateRulesSheet();
            return file;
        }

        /// <summary>
        /// Turns a "Type=condition;..." string into a DataCell. Each part is split at its first
        /// '=', so "Area=" gives an empty condition, and the text before it must name a
        /// WhereClauseElementsType member exactly or Enum.Parse throws.
        /// </summary>
        private static void Rule(diProfileTemplateFile template, string sheet, string address, Place type, string conditions, params Show[] elements)
        {
            DataCell cell = new DataCell();
            cell.CellAddress = address;
            cell.AddressType = type;
            cell.Rule.DataElements.AddRange(elements);
            // RemoveEmptyEntries makes "" add no conditions at all, which the Literacy row with an
            // empty string relies on to fall back on the sheet defaults.
            foreach (string one in conditions.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                cell.Rule.WhereClauseElements.Add(new WhereClauseElementInfo
                {
                    ElementType = (WhereClauseElementsType)Enum.Parse(typeof(WhereClauseElementsType), one.Substring(0, one.IndexOf('='))),
                    Condition = one.Substring(one.IndexOf('=') + 1)
                });
            }
            // Creates the sheet model if it is missing; the indexer replaces any rule already
            // stored at that address.
            template.CheckNCreateDataSheet(sheet).DataCells[address] = cell;
        }

        /// <summary>
        /// A Jet connection to the sample database file; only the database path is given, every
        /// other connection argument is empty.
        /// </summary>
        private static Profiles Engine(string database)
        {
            return new Profiles(new DIConnection(DIServerType.Jet, string.Empty, string.Empty, database, string.Empty, string.Empty), new DIQueries());
        }

        /// <summary>
        /// The records of the sample database that meet the SQL condition, as
        /// "value|period|source|indicator|unit|subgroup|area", in the engine's documented order.
        /// </summary>
        private static List<string> Records(string database, string condition)
        {
            // Joins every table a condition may name, including Area_Level for the AreaLevel row.
            // Casting the period to an integer sorts periods numerically, and area ID, source,
            // indicator, unit and subgroup break ties, so the order is fixed for comparison with
            // the written rows.
            return AreaTests.Query(database, "SELECT D.Data_Value, T.TimePeriod, S.Source_Name, I.Indicator_Name, U.Unit_Name, SG.Subgroup_Val, A.Area_Name"
                + " FROM Data D JOIN Indicator_Unit_Subgroup X ON D.IUSNId = X.IUSNId JOIN Indicator I ON X.Indicator_NId = I.Indicator_NId"
                + " JOIN Unit U ON X.Unit_NId = U.Unit_NId JOIN Subgroup_Val SG ON X.Subgroup_Val_NId = SG.Subgroup_Val_NId"
                + " JOIN TimePeriod T ON D.TimePeriod_NId = T.TimePeriod_NId JOIN Area A ON D.Area_NId = A.Area_NId"
                + " JOIN Area_Level L ON A.Area_Level = L.Area_Level JOIN Source S ON D.Source_NId = S.Source_NId"
                + " WHERE " + condition
                + " ORDER BY CAST(T.TimePeriod AS INTEGER), A.Area_ID, S.Source_Name, I.Indicator_Name, U.Unit_Name, SG.Subgroup_Val");
        }

        private static string Value(string database, string condition)
        {
            // The data value of the first record; throws when the condition selects nothing.
            return Records(database, condition)[0].Split('|')[0];
        }

        private static IWorkbook Open(string file)
        {
            // Reads the whole file into memory first, so the workbook does not keep the file open
            // while it is being checked.
            return WorkbookFactory.Create(new MemoryStream(File.ReadAllBytes(file)));
        }

        /// <summary>
        /// The cell's number or text; "" when it is empty.
        /// </summary>
        private static string Text(IWorkbook workbook, string sheet, string address)
        {
            // A missing row or cell reads as "", the same as a blank one, so loops that stop on an
            // empty cell also stop past the last written row.
            CellReference reference = new CellReference(address);
            IRow row = workbook.GetSheet(sheet).GetRow(reference.Row);
            ICell cell = row == null ? null : row.GetCell(reference.Col);
            if (cell == null || cell.CellType == CellType.Blank)
            {
                return string.Empty;
            }
            // The round-trip format in invariant culture makes a whole number such as 2005 read
            // back as "2005", without decimals or group separators, so it compares equal to the
            // period and value text from SQL.
            return cell.CellType == CellType.Numeric ? cell.NumericCellValue.ToString("R", CultureInfo.InvariantCulture) : cell.StringCellValue;
        }

        [Fact]
        public void GenerateProfilesWritesAWorkbookAndPdfPerAreaWithItsValuesAndReportsProgress()
        {
            string folder = TestSupport.NewFolder();
            string database = TestSupport.BuildSampleDatabase(folder);
            string output = Path.Combine(folder, "out");
            string template = Template(folder, delegate (diProfileTemplateFile rules)
            {
                Rule(rules, "Literacy", "B4", Place.FixedAddress, "SRC=IND_Census_2011;IUS=I_LIT~U_PCT~S_TOT;TP=TPH_2015", Show.DataValue);
                Rule(rules, "Population", "B4", Place.FixedAddress, Pop + ";TP=TPH_2005", Show.DataValue);
            });
            Profiles engine = Engine(database);
            List<string> events = new List<string>();
            // The handlers log every event into one list, so the assertion below checks their
            // interleaving as well as their content.
            engine.InitializeProgressBar += delegate (int maximum) { events.Add("max " + maximum); };
            engine.NotifyProgress += delegate (int step, string profile, string sheet) { events.Add(step + " " + profile + " " + sheet); };
            engine.NotifyCurrentRule += delegate (string rule) { events.Add(rule); };
            engine.profileGenerated += delegate (string path) { events.Add(path); };

            // Area NIds are given as a comma-separated string; true also asks for a PDF of each
            // profile.
            engine.GenerateProfiles(template, "12,40", output, true);

            string north = Path.Combine(output, "North.xls");
            string south = Path.Combine(output, "South.xls");
            // The maximum is 4, two areas by two sheets with rules. For each area, sheets come in
            // workbook order, Population before Literacy, although the Literacy rule was added
            // first; each step notice is followed by its rules as "Sheet!Address", and the
            // workbook path follows the area's last sheet.
            Assert.Equal(new[]
            {
                "max 4", "1 North Population", "Population!B4", "2 North Literacy", "Literacy!B4", north,
                "3 South Population", "Population!B4", "4 South Literacy", "Literacy!B4", south
            }, events);
            foreach (string area in new[] { "12", "40" })
            {
                IWorkbook profile = Open(area == "12" ? north : south);
                // The output keeps Layout and the data sheets but not the Rules sheet.
                Assert.Equal(new[] { "Layout", "Population", "Literacy" }, Enumerable.Range(0, profile.NumberOfSheets).Select(profile.GetSheetName));
                Assert.Equal(Value(database, "A.Area_NId = " + area + Census + PopTotal + In("2005")), Text(profile, "Population", "B4"));
                Assert.Equal(Value(database, "A.Area_NId = " + area + Census + In("2015") + " AND I.Indicator_GId = 'I_LIT' AND SG.Subgroup_Val_GId = 'S_TOT'"), Text(profile, "Literacy", "B4"));
                // The PDF sits beside the workbook under the same name with the .pdf extension.
                Assert.StartsWith("%PDF", File.ReadAllText(Path.ChangeExtension(area == "12" ? north : south, ".pdf")));
            }

            string withoutPdf = Path.Combine(folder, "nopdf");
            // Without PDFs the folder gets the workbook only; the engine creates the folder, since
            // nothing else does.
            Engine(database).GenerateProfiles(template, "40", withoutPdf, false);
            Assert.Equal(new[] { Path.Combine(withoutPdf, "South.xls") }, Directory.GetFiles(withoutPdf));
        }

        [Fact]
        public void EachWhereClauseFormAndTheSheetDefaultsSelectTheirRecords()
        {
            string folder = TestSupport.NewFolder();
            string database = TestSupport.BuildSampleDatabase(folder);
            string template = Template(folder, delegate (diProfileTemplateFile rules)
            {
                // Sheet-level defaults apply to Literacy rules whose conditions leave out source,
                // period or indicator/unit/subgroup, as the Literacy rows of Selections expect.
                Datasheet literacy = rules.CheckNCreateDataSheet("Literacy");
                literacy.SRC = "IND_Survey_2015";
                literacy.TP = "2010";
                literacy.IUS = "I_LIT~U_PCT~S_FEM";
                for (int i = 0; i < Selections.Length; i++)
                {
                    // Rule i lands at B(10 + 10i), e.g. B10, B20, B30, giving each rule ten rows
                    // for its records before the next rule's cell.
                    Rule(rules, Selections[i][0], "B" + (10 + 10 * i), Place.DynamicVertically, Selections[i][1], AllElements);
                }
            });

            Engine(database).GenerateProfiles(template, "12", Path.Combine(folder, "out"), false);

            IWorkbook profile = Open(Path.Combine(folder, "out", "North.xls"));
            for (int i = 0; i < Selections.Length; i++)
            {
                List<string> written = new List<string>();
                // Reads rows while the period column C is filled; each record writes a period, so
                // the first empty C marks the end of the rule's output.
                for (int row = 10 + 10 * i; Text(profile, Selections[i][0], "C" + row).Length > 0; row++)
                {
                    List<string> values = new List<string>();
                    foreach (string column in new[] { "B", "C", "D", "E", "F", "G", "H" })
                    {
                        values.Add(Text(profile, Selections[i][0], column + row));
                    }
                    written.Add(string.Join("|", values.ToArray()));
                }
                List<string> expected = Records(database, Selections[i][2]);
                // Guards against a condition that selects nothing, which would otherwise pass with
                // both sides empty.
                Assert.NotEmpty(expected);
                // Prefixing both sides with the where-clause text makes a failing comparison show
                // which row of Selections went wrong.
                Assert.Equal(Selections[i][1] + "\n" + string.Join("\n", expected.ToArray()), Selections[i][1] + "\n" + string.Join("\n", written.ToArray()));
            }
        }

        [Fact]
        public void AddressTypesPlaceTheRecordsAndDynamicReferencesReadTheLandingCell()
        {
            string folder = TestSupport.NewFolder();
            string database = TestSupport.BuildSampleDatabase(folder);
            string template = Template(folder, delegate (diProfileTemplateFile rules)
            {
                // B20 reads the periods that A20 writes below it, so A20 is filled first although added last.
                Rule(rules, "Population", "B20", Place.DynamicVertically, Pop + ";TP=A$20*", Show.DataValue);
                // B*3 takes its periods from row 3 starting at column B and moving right, and the
                // values follow the same columns in row 4.
                Rule(rules, "Population", "B4", Place.DynamicHorizontially, Pop + ";TP=B*3", Show.DataValue);
                Rule(rules, "Population", "B12", Place.FixedAddress, Pop + ";TP=TPA", Show.DataValue, Show.TimePeriod);
                Rule(rules, "Population", "B15", Place.DynamicHorizontially, Pop + ";TP=TPA", Show.DataValue, Show.TimePeriod);
                // Its periods MRT_2 (2010 and 2015) are the ones B20 reads back from column A.
                Rule(rules, "Population", "A20", Place.DynamicVertically, Pop + ";TP=MRT_2", Show.TimePeriod);
            });

            Engine(database).GenerateProfiles(template, "12", Path.Combine(folder, "out"), false);

            IWorkbook profile = Open(Path.Combine(folder, "out", "North.xls"));
            // The expected value for one period of the population records of area 12.
            Func<string, string> value = period => Value(database, PopSql + In(period));
            Func<string, string> cell = address => Text(profile, "Population", address);
            // Rightward along the periods of row 3, up to the first empty one.
            Assert.Equal(new[] { value("2005"), value("2010"), value("2015"), "" }, new[] { cell("B4"), cell("C4"), cell("D4"), cell("E4") });
            // Fixed address: the first record only, its elements side by side.
            Assert.Equal(new[] { value("2005"), "2005", "", "" }, new[] { cell("B12"), cell("C12"), cell("D12"), cell("B13") });
            // Horizontal: a record a column, its elements downward.
            Assert.Equal(new[] { value("2005"), value("2010"), value("2015"), "2005", "2010", "2015" },
                new[] { cell("B15"), cell("C15"), cell("D15"), cell("B16"), cell("C16"), cell("D16") });
            // Downward along the periods of column A, up to the first empty one.
            Assert.Equal(new[] { "2010", "2015", "" }, new[] { cell("A20"), cell("A21"), cell("A22") });
            Assert.Equal(new[] { value("2010"), value("2015"), "" }, new[] { cell("B20"), cell("B21"), cell("B22") });
        }

        [Fact]
        public void ATemplateWithoutRulesSheetThrowsAndWritesNothing()
        {
            string folder = TestSupport.NewFolder();
            string output = Path.Combine(folder, "out");

            // A plain copy never gets a Rules sheet, because UpdateRulesSheet is not called, so
            // the engine throws.
            Assert.Throws<RulesWorksheetNotFound>(() => Engine(TestSupport.BuildSampleDatabase(folder)).GenerateProfiles(TestSupport.CopyTemplate(folder), "12", output, true));
            // The output folder is not created, so the check comes before any writing.
            Assert.False(Directory.Exists(output));
        }

        [Fact]
        public void EnteringStep5WithTheFolderDialogCancelledGeneratesNothing()
        {
            string folder = TestSupport.NewFolder();
            AreaTests.ThroughStep3(folder, TestSupport.BuildSampleDatabase(folder));
            AreaTests.Tick(true, "12");
            // A path set before the step, so the test can show that a cancelled folder choice
            // leaves it unchanged.
            Utility.OutputFolderPath = Path.Combine(folder, "earlier");

            using (Dialogs dialogs = new Dialogs(DialogResult.Cancel))
            {
                TestSupport.Click(Wizard.Step<frmArea1>(), "btnNext");
                // Only one dialog is shown, and its Cancel stops the step from going on to
                // generate.
                Assert.Single(dialogs.Texts);
            }

            // Step 5 is still shown, but with no folder, no listed files, no completion flag and
            // no workbook anywhere under the test folder.
            Assert.IsType<frmProcess>(Wizard.Shown());
            Assert.Equal(Path.Combine(folder, "earlier"), Utility.OutputFolderPath);
            Assert.Empty(Wizard.Step<frmProcess>().lstFile.Items);
            Assert.False(Utility.IsProcessCompleted);
            Assert.Empty(Directory.GetFiles(folder, "North.xls", SearchOption.AllDirectories));
        }

        [Fact]
        public void ChoosingAnOutputFolderGeneratesTheProfileBehindAProgressDialogAndListsIt()
        {
            string folder = TestSupport.NewFolder();
            string database = TestSupport.BuildSampleDatabase(folder);
            string output = Path.Combine(folder, "out");
            Directory.CreateDirectory(output);
            AreaTests.ThroughStep3(folder, database);
            // Writes straight into the model the wizard holds after step 3, without touching any
            // file.
            Rule(Utility.ProfileTemplateFile, "Population", "B4", Place.FixedAddress, Pop + ";TP=TPH_2005", Show.DataValue);
            AreaTests.Tick(true, "12", "40");
            // Presetting the dialog's folder makes the step use it as the output folder, so no
            // other folder is involved.
            TestSupport.Field<FolderBrowserDialog>(Wizard.Step<frmProcess>(), "folderBrowserDialog1").SelectedPath = output;

            using (AreaTests.DialogButtons dialogs = new AreaTests.DialogButtons(null))
            {
                TestSupport.Click(Wizard.Step<frmArea1>(), "btnNext");
                Assert.Empty(dialogs.Texts);
            }

            string north = Path.Combine(output, "North.xls");
            Assert.Equal(output, Utility.OutputFolderPath);
            // The list shows each generated workbook's full path, in the order the areas were
            // ticked.
            Assert.Equal(new[] { north, Path.Combine(output, "South.xls") }, new List<ListViewItem>(Wizard.Step<frmProcess>().lstFile.Items.Cast<ListViewItem>()).ConvertAll(item => item.Text));
            Assert.Equal(Value(database, PopSql + In("2005")), Text(Open(north), "Population", "B4"));
            Assert.True(Utility.IsProcessCompleted);
            // No progress form is left visible once generation ends.
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form is DevInfo.UC.DI_UCProgessControl.ProgressFrom && form.Visible);

            // The window activated again (the user came back to it) neither asks again nor clears the list;
            // the step shown again does ask.
            using (Dialogs dialogs = new Dialogs(DialogResult.Cancel))
            {
                // Raises the window's activation directly, as if the user had switched back to it.
                TestSupport.Call(Utility.mdi, "OnActivated", EventArgs.Empty);
                Assert.Empty(dialogs.Texts);
                Assert.Equal(2, Wizard.Step<frmProcess>().lstFile.Items.Count);
                TestSupport.Click(Wizard.Step<frmProcess>(), "btnPrevious");
                TestSupport.Click(Wizard.Step<frmArea1>(), "btnNext");
                // Going back a step and forward again asks for the folder once more.
                Assert.Single(dialogs.Texts);
            }
        }

        [Fact]
        public void FinishOnStep5SavesTheRulesIntoTheOriginalWorkbookAndCloses()
        {
            string folder = TestSupport.NewFolder();
            AreaTests.ThroughStep3(folder, TestSupport.BuildSampleDatabase(folder));
            string original = Path.Combine(folder, "template.xls");
            Rule(Utility.ProfileTemplateFile, "Population", "B4", Place.DynamicVertically, "SRC=IND_Census_2011;TP=MRT_2", Show.DataValue);
            AreaTests.Tick(true, "12");
            using (Dialogs dialogs = new Dialogs(DialogResult.Cancel))
            {
                TestSupport.Click(Wizard.Step<frmArea1>(), "btnNext");
            }
            // After the cancelled generation the chosen workbook still has no Population rules;
            // the model's rules reach it only on Finish.
            Assert.False(new diProfileTemplateFile(original).Datasheets.ContainsKey("Population"));

            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                TestSupport.Click(Wizard.Step<frmProcess>(), "btnFinish");
                Assert.Empty(dialogs.Texts);
            }

            diProfileTemplateFile saved = new diProfileTemplateFile(original);
            DataCell cell = saved.Datasheets["Population"].DataCells["B4"];
            Assert.Equal(Place.DynamicVertically, cell.AddressType);
            // Conditions come back in the order they were added, each as "Type=condition".
            Assert.Equal(new[] { "SRC=IND_Census_2011", "TP=MRT_2" }, cell.Rule.WhereClauseElements.ConvertAll(one => one.ElementType + "=" + one.Condition));
            Assert.Equal("IND012001,IND012002", saved.AreaBlockIds[12]);
            // Finish also hides the main window.
            Assert.False(Utility.mdi.Visible);
        }
    }
}
