/*
 * Checks step 3 of the wizard (frmMapping), its link window (frmMappingWindow), the where-clause
 * row managers and the template model diProfileTemplateFile. The UI tests pick combo items, fill
 * grid rows, call private handlers through TestSupport.Call and read private fields through
 * TestSupport.Field. They compare the selected sheet's DataCells by flattening each with Describe
 * into text such as B4Rule. The row-manager tests round-trip conditions: SetConditionColumn builds
 * the Condition column from the display columns, and ProcessDataRow fills the columns back from a
 * condition. The model test writes with UpdateRulesSheet and reads the same file through a new
 * model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevInfo.Lib.DI_LibProfiles.BAL;
using DevInfo.UC.DI_UCExcelControl;
using DevInfo.UC.DI_UCGridControl;
using di_Profile_Admin.Common;
using di_Profile_Admin.Forms;
using di_Profile_Admin.WhereClauseGrid;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Tests
{
    public class MappingTests
    {
        /// <summary>
        /// Short aliases so that rows and cases below stay on one line.
        /// </summary>
        private const WhereClauseElementsType TP = WhereClauseElementsType.TP;
        private const WhereClauseElementsType IUS = WhereClauseElementsType.IUS;

        /// <summary>
        /// Steps 1 and 2 done with a fresh copy of the example template: step 3 is shown.
        /// </summary>
        private static frmMapping ToStep3(out string template)
        {
            // Each call uses a new folder and template copy, so saving in one test cannot affect
            // another.
            string folder = TestSupport.NewFolder();
            template = TestSupport.CopyTemplate(folder);
            Wizard.ThroughStep2(folder, template, TestSupport.BuildSampleDatabase(folder));
            return Wizard.Step<frmMapping>();
        }

        private static void Pick(Control form, string comboName, string text)
        {
            // Setting SelectedItem raises the combo's change handling when the index changes, as a
            // user's pick does.
            TestSupport.Field<ComboBox>(form, comboName).SelectedItem = text;
        }

        /// <summary>
        /// Opens the link window on the cell as a double-click on the sheet does.
        /// </summary>
        private static frmMappingWindow Open(frmMapping step, string address)
        {
            // The address uses the sheet-qualified absolute form, as in "Population!$B$4". The
            // returned window is whatever instance the step keeps in its MappingWindow field.
            TestSupport.Call(step, "excelControl1_CellDoubleClicked", address);
            return TestSupport.Field<frmMappingWindow>(step, "MappingWindow");
        }

        private static DIGridControl Grid(frmMappingWindow window)
        {
            return TestSupport.Field<DIGridControl>(window, "WhereClauseGrid");
        }

        private static void Tick(frmMappingWindow window, string text)
        {
            foreach (ListViewItem item in TestSupport.Field<ListView>(window, "SelectClauseListView").Items)
            {
                // Only adds ticks: items already ticked stay ticked.
                item.Checked = item.Checked || item.Text == text;
            }
        }

        /// <summary>
        /// A where-clause row as the grid writes it: the element key as a string, the display values.
        /// </summary>
        private static void Fill(DataRow row, WhereClauseElementsType type, string column1, string column2, string column3)
        {
            // Element holds the enum's integer value as text, the same way the grid stores it.
            row["Element"] = ((int)type).ToString();
            row["Column1"] = column1;
            row["Column2"] = column2;
            row["Column3"] = column3;
        }

        /// <summary>
        /// A where-clause row of the grid filled cell by cell, as a user fills it.
        /// </summary>
        private static void Fill(UltraGridRow row, WhereClauseElementsType type, string column1, string column2, string column3)
        {
            // Values go through the grid cells, not the DataTable, so the grid's own cell handling
            // sees them.
            row.Cells["Element"].Value = ((int)type).ToString();
            row.Cells["Column1"].Value = column1;
            row.Cells["Column2"].Value = column2;
            row.Cells["Column3"].Value = column3;
        }

        private static string Describe(DataCell cell)
        {
            // Result is the address, the address type and the data elements joined by commas, then
            // one "type=condition" per where element in stored order. B4Rule shows the shape.
            List<string> parts = new List<string> { cell.CellAddress, cell.AddressType.ToString(), string.Join(",", cell.Rule.DataElements) };
            foreach (WhereClauseElementInfo one in cell.Rule.WhereClauseElements)
            {
                parts.Add(one.ElementType + "=" + one.Condition);
            }
            return string.Join(" ", parts);
        }

        /// <summary>
        /// Expected description of B4 after MapB4, and the base that paste checks rewrite by
        /// address.
        /// </summary>
        private const string B4Rule = "B4 DynamicVertically DataValue IUS=I_POP~U_NUM~S_TOT TP=TPH_2005";

        /// <summary>
        /// Population!B4 mapped in the link window: dynamic vertically, data value, IUS and time period
        /// Hardcoded 2005 (the README's walk through).
        /// </summary>
        private static void MapB4(frmMapping step)
        {
            // The sheet is picked first, so the rule is stored on the Population datasheet.
            Pick(step, "cmbDatasheets", "Population");
            frmMappingWindow window = Open(step, "Population!$B$4");
            Pick(window, "CmbAddressType", "Dynamic cells vertically");
            Tick(window, "Data value");
            // The row that is active when the window opens (the grid holds it until OK), then a second row.
            Fill(Grid(window).ActiveRow, IUS, "Population", "Number", "Total");
            // AddNew appends a row to the first band and returns it, to be filled as the second
            // where element.
            Fill(Grid(window).DisplayLayout.Bands[0].AddNew(), TP, "Hardcoded", "2005", "");
            TestSupport.Click(window, "btnOK");
        }

        private static Datasheet Sheet(frmMapping step)
        {
            // The Datasheet the step holds for the sheet now picked in cmbDatasheets.
            return TestSupport.Field<Datasheet>(step, "SelectedDataSheet");
        }

        private static Color ColourOf(frmMapping step, string cell)
        {
            Dictionary<string, Color> colours = TestSupport.Field<Dictionary<string, Color>>(TestSupport.Field<ExcelControl>(step, "excelControl1"), "CellColors");
            // Keys look like "Population!B4". A cell with no entry gives Color.Empty, meaning it
            // was never coloured.
            return colours.ContainsKey(cell) ? colours[cell] : Color.Empty;
        }

        [Fact]
        public void DataSheetListLeavesOutLayoutAndRulesAndEachSheetKeepsItsDefaults()
        {
            string template;
            frmMapping step = ToStep3(out template);
            ComboBox sheets = TestSupport.Field<ComboBox>(step, "cmbDatasheets");
            ExcelControl excel = TestSupport.Field<ExcelControl>(step, "excelControl1");
            // Only the two data sheets are offered, in this order.
            Assert.Equal(new[] { "Literacy", "Population" }, sheets.Items.Cast<string>());

            Pick(step, "cmbDatasheets", "Population");
            // Picking a sheet activates its workbook sheet and leaves a single tab for it.
            Assert.Equal(Utility.ProfileTemplateFile.AvailableSheetsName["Population"], excel.ActivateSheet);
            TabControl tabs = TestSupport.Field<TabControl>(excel, "SheetTabs");
            Assert.Equal(new[] { "Population" }, tabs.TabPages.Cast<TabPage>().Select(page => page.Text));

            Pick(step, "cmbSource", "IND_Census_2011");
            Pick(step, "cmbTimeperiod", "2010");
            Pick(step, "cmbIndicator", "Population");
            Pick(step, "cmbUnit", "Number");
            Pick(step, "cmbSubgroup", "Total");
            Datasheet population = Sheet(step);
            // Picks on step 3 write into the sheet's defaults. IUS is the indicator, unit and
            // subgroup ids joined by '~'.
            Assert.Equal("IND_Census_2011 2010 I_POP~U_NUM~S_TOT", population.SRC + " " + population.TP + " " + population.IUS);

            Pick(step, "cmbDatasheets", "Literacy");
            Datasheet literacy = Sheet(step);
            Assert.Equal("Literacy", literacy.SheetName);
            // A sheet not yet set has empty SRC, TP and IUS, so the joined text is two spaces, and
            // the combos are cleared.
            Assert.Equal("  ", literacy.SRC + " " + literacy.TP + " " + literacy.IUS);
            Assert.Equal(string.Empty, TestSupport.Field<ComboBox>(step, "cmbSource").Text);

            Pick(step, "cmbDatasheets", "Population");
            // Switching back returns the same Datasheet object, and its stored defaults refill the
            // combos.
            Assert.Same(population, Sheet(step));
            Assert.Equal("IND_Census_2011 2010 I_POP~U_NUM~S_TOT", population.SRC + " " + population.TP + " " + population.IUS);
            Assert.Equal(new[] { "IND_Census_2011", "2010", "Population", "Number", "Total" },
                new[] { "cmbSource", "cmbTimeperiod", "cmbIndicator", "cmbUnit", "cmbSubgroup" }.Select(combo => TestSupport.Field<ComboBox>(step, combo).Text));
        }

        [Fact]
        public void LinkWindowOkStoresTheRuleAndColoursTheCellAndReopeningShowsTheRule()
        {
            string template;
            frmMapping step = ToStep3(out template);
            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                MapB4(step);
                Assert.Empty(dialogs.Texts);
                // One OK stores the rule with both grid rows: the active IUS row and the added TP
                // row.
                Assert.Equal(B4Rule, Describe(Sheet(step).DataCells["B4"]));
                Assert.Equal(Constants.MappedCellColor, ColourOf(step, "Population!B4"));
                // OK hides the window; the step keeps the same instance for reopening.
                Assert.False(TestSupport.Field<frmMappingWindow>(step, "MappingWindow").Visible);

                frmMappingWindow window = Open(step, "Population!$B$4");
                Assert.Equal("Dynamic cells vertically", TestSupport.Field<ComboBox>(window, "CmbAddressType").Text);
                Assert.Equal(new[] { "Data value" }, TestSupport.Field<ListView>(window, "SelectClauseListView").CheckedItems.Cast<ListViewItem>().Select(item => item.Text));
                // On reopening, the grid shows the element by display name, e.g. "Time period" for
                // TP, with columns rebuilt from the stored conditions.
                Assert.Equal(new[] { "IUS|Population|Number|Total", "Time period|Hardcoded|2005|" },
                    ((DataTable)Grid(window).DataSource).Rows.Cast<DataRow>().Select(row => row["Element"] + "|" + row["Column1"] + "|" + row["Column2"] + "|" + row["Column3"]));

                // OK on the reloaded rows keeps the same rule, in one cell.
                TestSupport.Click(window, "btnOK");
                Assert.Empty(dialogs.Texts);
                // OK on an already mapped cell replaces its rule rather than adding a second cell.
                Assert.Single(Sheet(step).DataCells);
                Assert.Equal(B4Rule, Describe(Sheet(step).DataCells["B4"]));
            }
        }

        [Fact]
        public void LinkWindowRejectsNoDataElementAndAnEmptyConditionAndStoresNothing()
        {
            string template;
            frmMapping step = ToStep3(out template);
            Pick(step, "cmbDatasheets", "Population");
            frmMappingWindow window = Open(step, "Population!$C$4");
            DIGridControl grid = Grid(window);
            DataTable rows = (DataTable)grid.DataSource;

            // A row without element counts as Source: its cells can be entered.
            UltraGridRow empty = grid.ActiveRow;
            foreach (string column in new[] { "Column1", "Column2", "Column3" })
            {
                // Calls the grid's before-activate handler for each column, as entering the cells
                // would.
                TestSupport.Call(window, "WhereClauseGrid_BeforeCellActivate", grid, new CancelableCellEventArgs(empty.Cells[column]));
            }
            // Column1 offers one entry per source in the database.
            Assert.Equal(Utility.DbDatabase.SRCList.Count, empty.Cells["Column1"].ValueList.ValueListItems.Count);
            Assert.Equal(Activation.AllowEdit, empty.Cells["Column1"].Activation);
            // Column2 stays disabled for this element.
            Assert.Equal(Activation.Disabled, empty.Cells["Column2"].Activation);

            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                // The row is complete but no data element is ticked, so OK is refused.
                Fill(empty, TP, "Hardcoded", "2005", "");
                TestSupport.Click(window, "btnOK");
                Assert.Equal(new[] { "Invalid value" }, dialogs.Texts);
                Assert.Empty(Sheet(step).DataCells);

                Tick(window, "Data value");
                // With a data element ticked, a Hardcoded time period without a year leaves an
                // empty condition, which is refused again.
                Fill(rows.Rows.Add(), TP, "Hardcoded", "", "");
                TestSupport.Click(window, "btnOK");
                Assert.Equal(new[] { "Invalid value", "Invalid value" }, dialogs.Texts);
                Assert.Empty(Sheet(step).DataCells);
                // A refused OK keeps the window open and leaves the cell uncoloured.
                Assert.True(window.Visible);
                Assert.Equal(Color.Empty, ColourOf(step, "Population!C4"));
            }
            // Cancel hides the window without storing anything.
            TestSupport.Click(window, "btnCancel");
            Assert.False(window.Visible);
        }

        [Fact]
        public void PasteGivesTargetsACopyWithTheirOwnAddressAndClearRemovesTheSelectedRules()
        {
            string template;
            frmMapping step = ToStep3(out template);
            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                MapB4(step);
                Assert.Empty(dialogs.Texts);
            }
            Dictionary<string, DataCell> cells = Sheet(step).DataCells;

            // Pastes B4's rule onto C4 and D4; each target gets its own address in the copy.
            TestSupport.Call(step, "excelControl1_CopyNPasteEvent", "Population!$B$4", new[] { "Population!$C$4", "Population!$D$4" });
            Assert.Equal(B4Rule.Replace("B4 ", "C4 "), Describe(cells["C4"]));
            Assert.Equal(B4Rule.Replace("B4 ", "D4 "), Describe(cells["D4"]));
            Assert.Equal(Constants.MappedCellColor, ColourOf(step, "Population!D4"));
            // Changing C4's TP condition leaves B4 and D4 unchanged, so the pasted rules do not
            // share where elements.
            cells["C4"].Rule.WhereClauseElements[1].Condition = "TPH_2010";
            Assert.Equal(B4Rule, Describe(cells["B4"]));
            Assert.Equal(B4Rule.Replace("B4 ", "D4 "), Describe(cells["D4"]));

            // E9 was never mapped and is passed over. B4 and C4 lose their rules.
            TestSupport.Call(step, "excelControl1_ClearAllLinkInfo", new object[] { new[] { "Population!$B$4", "Population!$C$4", "Population!$E$9" } });
            Assert.Equal(new[] { "D4" }, new List<string>(cells.Keys));
            // A cleared cell is set to white, not removed from the colour map.
            Assert.Equal(Color.White, ColourOf(step, "Population!B4"));
        }

        [Fact]
        public void SaveCopiesTheRulesIntoTheOriginalWorkbookAndFinishClosesTheProgram()
        {
            string template;
            frmMapping step = ToStep3(out template);
            // The fresh template copy has no datasheet rules before saving.
            Assert.Empty(new diProfileTemplateFile(template).Datasheets);
            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                MapB4(step);
                // A default picked after mapping is saved as well.
                Pick(step, "cmbSource", "IND_Survey_2015");
                TestSupport.Click(step, "btnSave");
                Assert.Empty(dialogs.Texts);
            }

            // A new model read from the file shows what Save wrote into the copied workbook.
            diProfileTemplateFile saved = new diProfileTemplateFile(template);
            Assert.Equal("IND_Survey_2015", saved.Datasheets["Population"].SRC);
            Assert.Equal(B4Rule, Describe(saved.Datasheets["Population"].DataCells["B4"]));

            // With the original workbook open elsewhere, Finish says so and the program stays.
            using (System.IO.FileStream held = System.IO.File.OpenRead(template))
            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                // While another stream holds the workbook, Finish raises "File in use" and the
                // main form stays visible.
                TestSupport.Click(step, "btnFinish");
                Assert.Equal(new[] { "File in use" }, dialogs.Texts);
            }
            Assert.True(Utility.mdi.Visible);

            // Once the stream is released, the same click hides the main form.
            TestSupport.Click(step, "btnFinish");
            Assert.False(Utility.mdi.Visible);
        }

        [Fact]
        public void EachRowManagerWritesAConditionThatItReadsBackIntoTheSameRow()
        {
            // No wizard here: the database objects the row managers use for names and ids are set
            // up directly.
            Utility.DBFileNameWPath = TestSupport.BuildSampleDatabase(TestSupport.NewFolder());
            Utility.SetDatabaseObjects();
            // Element|Column1|Column2|Column3 as the grid holds them = the condition.
            string[] cases =
            {
                "TP|All|| = TPA", "TP|Hardcoded|2005| = TPH_2005", "TP|Range|2005|2015 = TR_2005-2015",
                "TP|All Except|2010| = TPAE_2010", "TP|Most Recent|2| = MRT_2", "TP|Fixed address|B3| = $B3",
                "TP|Dynamic|Row|A$4* = A$4*", "TP|Dynamic|Column|B*3 = B*3", "TP|Most Recent|| = MRT",
                "Area|IND012 - North|| = IND012", "Area|Area Region|| = Area Region", "AreaLevel|State|| = State",
                "SRC|IND_Census_2011|| = IND_Census_2011", "IUS|Literacy rate|Percent|Female = I_LIT~U_PCT~S_FEM",
                "Indicator|Literacy rate|| = I_LIT", "Unit|Percent|| = U_PCT", "Subgroup|Female|| = S_FEM",
                "SRCPart1|IND|| = IND", "SRCPart2|Survey|| = Survey", "SRCPart3|2015|| = 2015",
            };
            // Builds a grid table of every case with its Condition column filled.
            DataTable table = Conditions(cases);
            DataTable reloaded = WhereClauseGridRowManager.GetWhereClauseTable();
            for (int i = 0; i < cases.Length; i++)
            {
                // The element is parsed back from its integer text to pick the row manager.
                WhereClauseElementsType type = (WhereClauseElementsType)int.Parse((string)table.Rows[i]["Element"]);
                DataRow back = reloaded.Rows.Add();
                WhereClauseElementInfo info = new WhereClauseElementInfo { ElementType = type, Condition = (string)table.Rows[i]["Condition"] };
                // ProcessDataRow fills the columns of an empty row from the condition. Each case's
                // tail must read back as its columns, e.g. "TR_2005-2015" as Range, 2005, 2015.
                WhereClauseGridRowManagerFactory.CreateInstance(type).ProcessDataRow(info, back);
                Assert.Equal(cases[i], type + "|" + back["Column1"] + "|" + back["Column2"] + "|" + back["Column3"] + " = " + info.Condition);
            }
            // The read-back rows, with the element that ProcessDataRow set, give the same conditions again.
            WhereClauseGridRowManager.SetConditionColumn(reloaded);
            // Running SetConditionColumn again on the read-back rows must give exactly the first
            // conditions.
            Assert.Equal(table.Rows.Cast<DataRow>().Select(row => row["Condition"]), reloaded.Rows.Cast<DataRow>().Select(row => row["Condition"]));

            // Rows the grid writes otherwise (an area's bare ID), or leaves incomplete: OK refuses an empty condition.
            string[] writeOnly = { "Area|IND040|| = IND040", "TP|Range|2005| = ", "AreaLevel|Province|| = ", "Unit|Litre|| = " };
            table = Conditions(writeOnly);
            for (int i = 0; i < writeOnly.Length; i++)
            {
                // Rebuilding each case from its head and the computed condition checks the
                // expected tail, including an empty one.
                Assert.Equal(writeOnly[i], writeOnly[i].Substring(0, writeOnly[i].IndexOf(" = ") + 3) + table.Rows[i]["Condition"]);
            }
        }

        /// <summary>
        /// The grid rows of the cases ("Type|Column1|Column2|Column3 = condition") with their conditions set.
        /// </summary>
        private static DataTable Conditions(string[] cases)
        {
            DataTable table = WhereClauseGridRowManager.GetWhereClauseTable();
            foreach (string one in cases)
            {
                // Split keeps empty parts, so "TP|All||" gives four parts, the last two empty.
                string[] parts = one.Substring(0, one.IndexOf(" = ")).Split('|');
                // Enum.Parse takes the element by name, e.g. "SRCPart1".
                Fill(table.Rows.Add(), (WhereClauseElementsType)Enum.Parse(typeof(WhereClauseElementsType), parts[0]), parts[1], parts[2], parts[3]);
            }
            WhereClauseGridRowManager.SetConditionColumn(table);
            return table;
        }

        [Fact]
        public void DynamicAddressesOfTheCellAboveAndLeftReadBackAsColumnAndRow()
        {
            Utility.DBFileNameWPath = TestSupport.BuildSampleDatabase(TestSupport.NewFolder());
            Utility.SetDatabaseObjects();
            DataTable table = WhereClauseGridRowManager.GetWhereClauseTable();
            foreach (string cell in new[] { "C5", "$B$2", "AB10" })
            {
                foreach (string kind in new[] { "Column", "Row" })
                {
                    // "Column" pairs with the address of the cell above and "Row" with the cell to
                    // the left. For C5 these are "C*4" and "B$5*", as the last assertion shows.
                    string address = kind == "Column" ? RulesHelper.GetAboveCellDynamicAddress(cell) : RulesHelper.GetLeftCellDynamicAddress(cell);
                    // The row is created but not added to the table; ProcessDataRow only fills it.
                    DataRow row = table.NewRow();
                    WhereClauseElementInfo info = new WhereClauseElementInfo { ElementType = TP, Condition = address };
                    WhereClauseGridRowManagerFactory.CreateInstance(TP).ProcessDataRow(info, row);
                    Assert.Equal(cell + " Dynamic|" + kind + "|" + address, cell + " " + row["Column1"] + "|" + row["Column2"] + "|" + row["Column3"]);
                }
            }
            Assert.Equal("C*4 B$5*", RulesHelper.GetAboveCellDynamicAddress("C5") + " " + RulesHelper.GetLeftCellDynamicAddress("C5"));
        }

        [Fact]
        public void TemplateModelReadsBackWhatUpdateRulesSheetWrote()
        {
            string file = TestSupport.CopyTemplate(TestSupport.NewFolder());
            diProfileTemplateFile model = new diProfileTemplateFile(file);
            // Returns the datasheet for the name, creating it in the model if it is absent.
            Datasheet population = model.CheckNCreateDataSheet("Population");
            population.SRC = "IND_Census_2011";
            population.TP = "2010";
            population.IUS = "I_POP~U_NUM~S_TOT";
            // Literacy gets only a time period, so its SRC and IUS stay empty.
            model.CheckNCreateDataSheet("Literacy").TP = "2015";
            DataCell b4 = new DataCell { CellAddress = "B4", AddressType = CellAddressType.DynamicHorizontially };
            b4.Rule.DataElements.AddRange(new[] { SelectClauseElementsType.DataValue, SelectClauseElementsType.Area });
            // Each pair is an element's integer value and its condition.
            foreach (string[] one in new[] { new[] { "2", "B*3" }, new[] { "3", "Area Region" }, new[] { "13", "2011" }, new[] { "4", "State" } })
            {
                b4.Rule.WhereClauseElements.Add(new WhereClauseElementInfo { ElementType = (WhereClauseElementsType)int.Parse(one[0]), Condition = one[1] });
            }
            DataCell a5 = new DataCell { CellAddress = "A5", AddressType = CellAddressType.FixedAddress };
            a5.Rule.DataElements.Add(SelectClauseElementsType.Indicator);
            a5.Rule.WhereClauseElements.Add(new WhereClauseElementInfo { ElementType = TP, Condition = "A$5*" });
            population.DataCells["B4"] = b4;
            population.DataCells["A5"] = a5;
            model.AreaBlockIds[12] = "IND012001,IND012002";
            model.AreaBlockIds[40] = "IND040001";
            // Writes every datasheet rule and area block into the workbook file.
            model.UpdateRulesSheet();

            diProfileTemplateFile read = new diProfileTemplateFile(file);
            // After writing, the workbook has a sheet named Rules.
            Assert.True(read.AvailableSheetsName.ContainsKey("Rules"));
            // Literacy's empty SRC and IUS give the double space and the trailing space.
            Assert.Equal(new[] { "Literacy  2015 ", "Population IND_Census_2011 2010 I_POP~U_NUM~S_TOT" }, Sheets(read));
            Datasheet back = read.Datasheets["Population"];
            // Each cell is looked up by key, so the check does not depend on dictionary order.
            Assert.Equal(new[] { Describe(a5), Describe(b4) }, new[] { Describe(back.DataCells["A5"]), Describe(back.DataCells["B4"]) });
            Assert.Empty(read.Datasheets["Literacy"].DataCells);
            // Blocks come in the read model's enumeration order, here 12 then 40.
            Assert.Equal("12=IND012001,IND012002 40=IND040001", Blocks(read));

            // Writing again replaces the records: a removed cell and area block are gone.
            population.DataCells.Remove("A5");
            model.AreaBlockIds.Remove(40);
            // A second write replaces the stored records, so the removed cell and block do not
            // come back.
            model.UpdateRulesSheet();
            read = new diProfileTemplateFile(file);
            Assert.Equal(new[] { "B4" }, new List<string>(read.Datasheets["Population"].DataCells.Keys));
            Assert.Equal("12=IND012001,IND012002", Blocks(read));
        }

        private static IEnumerable<string> Sheets(diProfileTemplateFile model)
        {
            // Sorted ordinally, so the result does not depend on the order of the Datasheets
            // dictionary.
            return model.Datasheets.Values.Select(one => one.SheetName + " " + one.SRC + " " + one.TP + " " + one.IUS).OrderBy(one => one, StringComparer.Ordinal);
        }

        private static string Blocks(diProfileTemplateFile model)
        {
            // Joined in the dictionary's enumeration order, as "id=blocks" separated by spaces.
            return string.Join(" ", model.AreaBlockIds.Select(one => one.Key + "=" + one.Value));
        }
    }
}
