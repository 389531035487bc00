// Stand-in for the maker's progress dialog (UC.DI_UCProgessControl): three text rows and a
// progress bar; the caller closes it when its work ends.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevInfo.Lib.DI_LibBAL.Utility;

namespace DevInfo.UC.DI_UCProgessControl
{
    public class ProgressFrom : Form
    {
        public Label Row1 = new Label();
        public Label Row2 = new Label();
        public Label Row3 = new Label();
        private ProgressBar Bar = new ProgressBar();

        public ProgressFrom()
        {
            this.Text = DICommon.ApplicationName;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(420, 120);
            Label[] rows = new Label[] { this.Row1, this.Row2, this.Row3 };
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i].AutoEllipsis = true;
                rows[i].SetBounds(12, 10 + i * 22, 396, 20);
                this.Controls.Add(rows[i]);
            }
            this.Bar.SetBounds(12, 80, 396, 22);
            this.Controls.Add(this.Bar);
        }

        /// <summary>
        /// Shows the bar with the given range, at its start.
        /// </summary>
        public void RunProgressBar(int min, int max)
        {
            this.Bar.Minimum = min;
            this.Bar.Maximum = Math.Max(min, max);
            this.Bar.Value = min;
            this.Bar.Visible = true;
        }

        /// <summary>
        /// Moves the bar; values outside its range are clamped.
        /// </summary>
        public void SetProgressBarValue(int value)
        {
            this.Bar.Value = Math.Min(this.Bar.Maximum, Math.Max(this.Bar.Minimum, value));
        }

        public void HideProgressbar()
        {
            this.Bar.Visible = false;
        }
    }
}
