/*
 * Dialog that lists every row of DIDatabase.AreaTable as "Area_Name (Area_ID)" and returns the
 * chosen row's Area_NId in AreaID. Load fills the list box and AreaNIds in the same row order, so
 * an index into the list box is also an index into AreaNIds. OK copies the entry at the selected
 * index and closes the dialog. DIDatabase must be set before the dialog is shown, because Load
 * reads it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevInfo.Lib.DI_LibProfiles.BAL;

namespace di_Profile_Admin.Forms
{
    /// <summary>
    /// Lists the areas of DIDatabase; OK sets AreaID to the chosen area's NId.
    /// </summary>
    public class frmArea : Form
    {
        private ListBox lstAreas = new ListBox();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();
        private List<string> AreaNIds = new List<string>();

        public DBDatabase DIDatabase { get; set; }

        public string AreaID { get; private set; } = string.Empty;

        public frmArea()
        {
            this.Text = "Select area";
            this.ClientSize = new Size(360, 400);
            this.StartPosition = FormStartPosition.CenterParent;
            this.lstAreas.Location = new Point(8, 8);
            this.lstAreas.Size = new Size(344, 350);
            this.btnOK.Text = "OK";
            this.btnOK.Location = new Point(196, 368);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Location = new Point(277, 368);
            // Cancel closes the dialog without touching AreaID. OK has no DialogResult of its own,
            // so btnOK_Click alone decides whether the dialog closes.
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.Controls.AddRange(new Control[] { this.lstAreas, this.btnOK, this.btnCancel });
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.Load += new EventHandler(this.frmArea_Load);
        }

        private void frmArea_Load(object sender, EventArgs e)
        {
            foreach (DataRow row in this.DIDatabase.AreaTable.Rows)
            {
                this.lstAreas.Items.Add(Convert.ToString(row["Area_Name"]) + " (" + Convert.ToString(row["Area_ID"]) + ")");
                this.AreaNIds.Add(Convert.ToString(row["Area_NId"]));
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Nothing chosen keeps the dialog open.
            if (this.lstAreas.SelectedIndex >= 0)
            {
                // Choosing the third entry gives index 2, and so the Area_NId of the third
                // AreaTable row.
                this.AreaID = this.AreaNIds[this.lstAreas.SelectedIndex];
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
