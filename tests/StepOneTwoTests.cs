/*
 * Drives steps 1 and 2 of the wizard through their forms: choosing a template and a database,
 * where Next moves on only for valid input and otherwise shows a message. Message boxes are
 * answered by Dialogs, whose collected texts show which messages appeared. Also checks exit
 * confirmation on Cancel and loading step titles and messages from the language file.
 */
using System;
using System.IO;
using DevInfo.Lib.DI_LibBAL.Utility;
using System.Windows.Forms;
using di_Profile_Admin.Common;
using di_Profile_Admin.Forms;
using DevInfo.UC.DI_UCExcelControl;
using Xunit;

namespace Tests
{
    public class StepOneTwoTests
    {
        [Fact]
        public void NextWithTheTemplateAddsRulesSheetCopiesToTempAndShowsStep2()
        {
            string folder = TestSupport.NewFolder();
            string template = TestSupport.CopyTemplate(folder);
            Wizard.Start(folder);

            // Next adds a Rules sheet to the chosen file itself, copies it into a Temp folder
            // under the start folder, and records the original path against the copy in
            // SourceFiles.
            Wizard.Choose(Wizard.Step<frmSelectFile>(), template);
            TestSupport.Click(Wizard.Step<frmSelectFile>(), "btnNext");

            DIExcel original = new DIExcel(template);
            Assert.True(original.GetSheetIndex("Rules") >= 0);
            original.Close();
            Assert.True(File.Exists(Path.Combine(folder, "Temp", "template.xls")));
            Assert.Equal(Path.Combine(folder, "Temp", "template.xls"), Utility.SourceFiles[template]);
            Assert.IsType<frmSelectDatabase>(Wizard.Shown());
        }

        [Fact]
        public void NextWithoutFileWithoutLayoutSheetOrWithTheFileInUseStaysOnStep1WithItsMessage()
        {
            string folder = TestSupport.NewFolder();
            string noLayout = Path.Combine(folder, "nolayout.xls");
            NPOI.HSSF.UserModel.HSSFWorkbook workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
            workbook.CreateSheet("Data");
            using (FileStream stream = File.Create(noLayout)) { workbook.Write(stream); }
            Wizard.Start(folder);

            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                // Next with no file chosen gives "Select file"; a workbook without a Layout sheet
                // then gives "Invalid file format".
                TestSupport.Click(Wizard.Step<frmSelectFile>(), "btnNext");
                Wizard.Choose(Wizard.Step<frmSelectFile>(), noLayout);
                TestSupport.Click(Wizard.Step<frmSelectFile>(), "btnNext");
                Assert.Equal(new[] { "Select file", "Invalid file format" }, dialogs.Texts);
            }

            // Open elsewhere, the template cannot get its Rules sheet.
            string template = TestSupport.CopyTemplate(folder);
            // The read stream stays open across Next, so the file is in use while the step tries
            // to add its sheet.
            using (FileStream held = File.OpenRead(template))
            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                Wizard.Choose(Wizard.Step<frmSelectFile>(), template);
                TestSupport.Click(Wizard.Step<frmSelectFile>(), "btnNext");
                Assert.Equal(new[] { "Invalid file format" }, dialogs.Texts);
            }
            Assert.IsType<frmSelectFile>(Wizard.Shown());
            // None of the failed attempts adds an entry to SourceFiles.
            Assert.Empty(Utility.SourceFiles);
        }

        [Fact]
        public void NextWithTheSampleDatabaseShowsStep3AndAnotherFileStaysOnStep2()
        {
            string folder = TestSupport.NewFolder();
            string template = TestSupport.CopyTemplate(folder);
            Wizard.Start(folder);
            Wizard.Choose(Wizard.Step<frmSelectFile>(), template);
            TestSupport.Click(Wizard.Step<frmSelectFile>(), "btnNext");

            // A workbook chosen as database does not pass step 2.
            Wizard.Choose(Wizard.Step<frmSelectDatabase>(), template);
            TestSupport.Click(Wizard.Step<frmSelectDatabase>(), "btnNext");
            Assert.IsType<frmSelectDatabase>(Wizard.Shown());

            Wizard.Choose(Wizard.Step<frmSelectDatabase>(), TestSupport.BuildSampleDatabase(folder));
            TestSupport.Click(Wizard.Step<frmSelectDatabase>(), "btnNext");
            Assert.IsType<frmMapping>(Wizard.Shown());
            // The database's source names are loaded on Next.
            Assert.Contains("IND_Census_2011", Utility.DbDatabase.SRCList);
        }
            [Fact]
        public void JumpingFromStep1ToStep3WithoutDatabaseShowsSelectDatabaseAndStep2()
        {
            string folder = TestSupport.NewFolder();
            Wizard.Start(folder);
            Wizard.Choose(Wizard.Step<frmSelectFile>(), TestSupport.CopyTemplate(folder));
            // The second control of the main window is the step list; selecting an index there
            // jumps to that step.
            ListBox steps = (ListBox)Utility.mdi.Controls[1];

            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                // Jumping to step 3 with no database gives "Select Database" and returns the list
                // to index 1, step 2.
                steps.SelectedIndex = 2;
                Assert.Equal(new[] { "Select Database" }, dialogs.Texts);
            }
            Assert.IsType<frmSelectDatabase>(Wizard.Shown());
            Assert.Equal(1, steps.SelectedIndex);
        }

        [Fact]
        public void CancelAsksToConfirmAndOnlyOkClosesTheProgram()
        {
            Wizard.Start(TestSupport.NewFolder());
            using (Dialogs dialogs = new Dialogs(DialogResult.Cancel))
            {
                TestSupport.Click(Wizard.Step<frmSelectFile>(), "btnCancel");
                Assert.Equal(new[] { "Confirm to exit" }, dialogs.Texts);
            }
            Assert.True(Utility.mdi.Visible);

            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                TestSupport.Click(Wizard.Step<frmSelectFile>(), "btnCancel");
            }
            Assert.False(Utility.mdi.Visible);
        }

        [Fact]
        public void MessagesAndStepTitlesComeFromTheLanguageFile()
        {
            DILanguage.Open(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language", "English.xml"));
            // Clearing two strings first shows that the values asserted below come from the
            // reload, not from earlier defaults.
            LanguageStrings.SelectArea = LanguageStrings.SelectDatabase = string.Empty;
            LanguageStrings.UpdateStringsFrmLanguageFile();

            Assert.Equal("Select area", LanguageStrings.SelectArea);
            Assert.Equal("Select Database", LanguageStrings.SelectDatabase);
            Assert.Equal("Step 5 - Process", DILanguage.GetLanguageString("DIPROFILES_STEP5"));
            // A key missing from the file gives an empty string rather than an exception.
            Assert.Equal(string.Empty, DILanguage.GetLanguageString("NO_SUCH_KEY"));
        }
    }
}
