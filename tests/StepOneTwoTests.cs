using System.IO;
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
        public void NextWithoutFileOrWithoutLayoutSheetStaysOnStep1WithItsMessage()
        {
            string folder = TestSupport.NewFolder();
            string noLayout = Path.Combine(folder, "nolayout.xls");
            NPOI.HSSF.UserModel.HSSFWorkbook workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
            workbook.CreateSheet("Data");
            using (FileStream stream = File.Create(noLayout)) { workbook.Write(stream); }
            Wizard.Start(folder);

            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                TestSupport.Click(Wizard.Step<frmSelectFile>(), "btnNext");
                Wizard.Choose(Wizard.Step<frmSelectFile>(), noLayout);
                TestSupport.Click(Wizard.Step<frmSelectFile>(), "btnNext");
                Assert.Equal(new[] { "Select file", "Invalid file format" }, dialogs.Texts);
            }
            Assert.IsType<frmSelectFile>(Wizard.Shown());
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

            Wizard.Choose(Wizard.Step<frmSelectDatabase>(), template);
            TestSupport.Click(Wizard.Step<frmSelectDatabase>(), "btnNext");
            Assert.IsType<frmSelectDatabase>(Wizard.Shown());

            Wizard.Choose(Wizard.Step<frmSelectDatabase>(), TestSupport.BuildSampleDatabase(folder));
            TestSupport.Click(Wizard.Step<frmSelectDatabase>(), "btnNext");
            Assert.IsType<frmMapping>(Wizard.Shown());
            Assert.Contains("IND_Census_2011", Utility.DbDatabase.SRCList);
        }
    }
}
