using System.Drawing;
using System.Windows.Forms;
using di_Profile_Admin.Common;

namespace di_Profile_Admin.Forms
{
    /// <summary>
    /// The main window. WizFormsCollection.LoadForms fills it with the list of step titles and the
    /// steps themselves.
    /// </summary>
    public class frmMain : Form
    {
        public frmMain()
        {
            this.Name = "frmMain";
            this.Text = Utility.ApplicationName;
            this.ClientSize = new Size(960, 680);
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
