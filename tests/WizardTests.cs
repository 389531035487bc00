using System.Windows.Forms;
using DevInfo.Lib.DI_LibWizForm;
using Xunit;

namespace Tests
{
    public class WizardTests
    {
        [Fact]
        public void CancelledNextKeepsTheStepAndUncancelledNextMovesOn()
        {
            WizForm first = new WizForm();
            WizForm second = new WizForm();
            bool cancel = true;
            first.DAFormNextClicked += delegate (ref NavigateArgs e) { e.Cancel = cancel; };
            WizFormsCollection.AddForm("first", "Step 1", first);
            WizFormsCollection.AddForm("second", "Step 2", second);
            Form main = new Form();
            WizFormsCollection.LoadForms(null, main);
            main.Show();
            Button next = (Button)first.Controls.Find("btnNext", true)[0];

            next.PerformClick();
            Assert.True(first.Visible);
            Assert.False(second.Visible);

            cancel = false;
            next.PerformClick();
            Assert.False(first.Visible);
            Assert.True(second.Visible);
        }
    }
}
