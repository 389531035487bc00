// Stand-in for the maker's wizard library (DI_LibWizForm) and its toolbar button types
// (DI_UCToolbarControl.ButtonTypes): a step form with a button bar, and the collection that hosts
// the steps in the main window with a list of their titles.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DevInfo.UC.DI_UCToolbarControl;

namespace DevInfo.UC.DI_UCToolbarControl
{
    public enum ButtonTypes
    {
        Previous,
        Next,
        Finish,
        Cancel,
        Save,
        Serialize,
        Deserialize
    }
}

namespace DevInfo.Lib.DI_LibWizForm
{
    public class NavigateArgs : EventArgs
    {
        /// <summary>
        /// Set by a handler to keep the user on the current step.
        /// </summary>
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// One wizard step. The step's controls go into BasePnlMain; the bar below holds Previous,
    /// Next, Finish and Cancel, the strip above holds Save, Serialize and Deserialize when enabled.
    /// </summary>
    public class WizForm : Form
    {
        public delegate void DAFormCancelClickedEventHandler(ref NavigateArgs e);
        public delegate void DAFormNextClickedEventHandler(ref NavigateArgs e);
        public delegate void DAFormPreviousClickedEventHandler(ref NavigateArgs e);
        public delegate void DAFormFinishClickedEventHandler(ref NavigateArgs e);
        public delegate void DAFormFormSelectionChangedEventHandler(ref string formName, NavigateArgs e);
        public delegate void DAFormSaveButtonClickedEventHandler();
        public delegate void DAFormToolBarButtonClickedEventHandler(ButtonTypes buttonLocation);

        public event DAFormCancelClickedEventHandler DAFormCancelClicked;
        public event DAFormNextClickedEventHandler DAFormNextClicked;
        public event DAFormPreviousClickedEventHandler DAFormPreviousClicked;
        public event DAFormFinishClickedEventHandler DAFormFinishClicked;
        public event DAFormFormSelectionChangedEventHandler DAFormFormSelectionChanged;
        public event DAFormSaveButtonClickedEventHandler DAFormSaveButtonClicked;
        public event DAFormToolBarButtonClickedEventHandler DAFormToolBarButtonClicked;

        protected internal Panel BasePnlMain;
        private readonly Panel ButtonBar = new Panel();
        private readonly FlowLayoutPanel ToolBar = new FlowLayoutPanel();
        private readonly Dictionary<ButtonTypes, Button> Buttons = new Dictionary<ButtonTypes, Button>();
        private bool IsBeingShown = false;

        public WizForm()
        {
            this.BasePnlMain = new Panel();
            this.BasePnlMain.Name = "BasePnlMain";
            this.BasePnlMain.Dock = DockStyle.Fill;
            this.BasePnlMain.Size = new Size(752, 360);

            this.ToolBar.Dock = DockStyle.Top;
            this.ToolBar.Height = 30;
            this.ToolBar.Visible = false;
            this.ButtonBar.Dock = DockStyle.Bottom;
            this.ButtonBar.Height = 36;

            foreach (ButtonTypes type in Enum.GetValues(typeof(ButtonTypes)))
            {
                Button button = new Button();
                button.Name = "btn" + type;
                button.Text = type.ToString();
                button.Size = new Size(80, 24);
                button.Tag = type;
                button.Click += new EventHandler(this.Button_Click);
                this.Buttons.Add(type, button);
                if (type >= ButtonTypes.Save)
                {
                    button.Visible = false;
                    this.ToolBar.Controls.Add(button);
                }
                else
                {
                    button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                    this.ButtonBar.Controls.Add(button);
                }
            }
            this.ButtonBar.Resize += delegate { this.PlaceBarButtons(); };

            this.Controls.Add(this.BasePnlMain);
            this.Controls.Add(this.ToolBar);
            this.Controls.Add(this.ButtonBar);
        }

        /// <summary>
        /// Shows a toolbar button (Save, Serialize, Deserialize) or enables a bar button.
        /// </summary>
        public void EnableButton(ButtonTypes button)
        {
            this.Buttons[button].Visible = true;
            this.Buttons[button].Enabled = true;
            if (button >= ButtonTypes.Save)
            {
                this.ToolBar.Visible = true;
            }
        }

        public bool EnableFinishButton
        {
            get { return this.Buttons[ButtonTypes.Finish].Enabled; }
            set { this.Buttons[ButtonTypes.Finish].Enabled = value; }
        }

        /// <summary>
        /// Activated is raised by WizFormsCollection: when the step is shown, and each time the main
        /// window is activated again while the step is shown (a dialog closed, the user came back
        /// from another window).
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            if (this.IsBeingShown)
            {
                base.OnActivated(e);
            }
        }

        internal void RaiseShown()
        {
            if (this.DAFormSaveButtonClicked != null)
            {
                this.EnableButton(ButtonTypes.Save);
            }
            this.RaiseActivated();
        }

        internal void RaiseActivated()
        {
            this.IsBeingShown = true;
            try
            {
                this.OnActivated(EventArgs.Empty);
            }
            finally
            {
                this.IsBeingShown = false;
            }
        }

        internal void SetCaptions(XmlDocument languageDocument)
        {
            foreach (ButtonTypes type in this.Buttons.Keys)
            {
                XmlNode item = languageDocument == null ? null : languageDocument.SelectSingleNode("//Item[@Key='" + type.ToString().ToUpper() + "']");
                if (item != null && item.Attributes["Value"] != null)
                {
                    this.Buttons[type].Text = item.Attributes["Value"].Value;
                }
            }
        }

        internal bool RaiseFormSelectionChanged(ref string formName)
        {
            NavigateArgs args = new NavigateArgs();
            if (this.DAFormFormSelectionChanged != null)
            {
                this.DAFormFormSelectionChanged(ref formName, args);
            }
            return !args.Cancel;
        }

        private void PlaceBarButtons()
        {
            int left = this.ButtonBar.Width - 8;
            for (ButtonTypes type = ButtonTypes.Cancel; type >= ButtonTypes.Previous; type--)
            {
                left -= this.Buttons[type].Width + 6;
                this.Buttons[type].Location = new Point(left, 6);
            }
        }

        private void Button_Click(object sender, EventArgs e)
        {
            ButtonTypes type = (ButtonTypes)((Button)sender).Tag;
            NavigateArgs args = new NavigateArgs();
            switch (type)
            {
                case ButtonTypes.Next:
                    if (this.DAFormNextClicked != null) { this.DAFormNextClicked(ref args); }
                    if (!args.Cancel) { WizFormsCollection.MoveBy(this, 1); }
                    break;
                case ButtonTypes.Previous:
                    if (this.DAFormPreviousClicked != null) { this.DAFormPreviousClicked(ref args); }
                    if (!args.Cancel) { WizFormsCollection.MoveBy(this, -1); }
                    break;
                case ButtonTypes.Finish:
                    if (this.DAFormFinishClicked != null) { this.DAFormFinishClicked(ref args); }
                    break;
                case ButtonTypes.Cancel:
                    if (this.DAFormCancelClicked != null) { this.DAFormCancelClicked(ref args); }
                    break;
                case ButtonTypes.Save:
                    if (this.DAFormSaveButtonClicked != null) { this.DAFormSaveButtonClicked(); }
                    break;
                default:
                    if (this.DAFormToolBarButtonClicked != null) { this.DAFormToolBarButtonClicked(type); }
                    break;
            }
        }
    }

    /// <summary>
    /// The wizard's steps in the order they were added, hosted in the main window beside a list of
    /// their titles.
    /// </summary>
    public static class WizFormsCollection
    {
        private static readonly List<string> Names = new List<string>();
        private static readonly Dictionary<string, string> Titles = new Dictionary<string, string>();
        private static readonly Dictionary<string, WizForm> Forms = new Dictionary<string, WizForm>();
        private static ListBox StepList;
        private static Panel StepHost;
        private static WizForm CurrentForm;
        private static bool IsShowing = false;

        /// <summary>
        /// Adds a step; a name added again replaces that step in its place.
        /// </summary>
        public static void AddForm(string name, string title, WizForm form)
        {
            if (!Forms.ContainsKey(name))
            {
                Names.Add(name);
            }
            Titles[name] = title;
            Forms[name] = form;
        }

        /// <summary>
        /// Fills the main window with the step list and the step area, and shows the first step.
        /// </summary>
        public static void LoadForms(XmlDocument languageDocument, Form mainForm)
        {
            mainForm.Controls.Clear();
            CurrentForm = null;
            StepHost = new Panel();
            StepHost.Dock = DockStyle.Fill;
            StepList = new ListBox();
            StepList.Dock = DockStyle.Left;
            StepList.Width = 180;
            StepList.IntegralHeight = false;
            mainForm.Controls.Add(StepHost);
            mainForm.Controls.Add(StepList);

            foreach (string name in Names)
            {
                WizForm form = Forms[name];
                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
                form.Dock = DockStyle.Fill;
                form.Visible = false;
                form.SetCaptions(languageDocument);
                StepHost.Controls.Add(form);
                StepList.Items.Add(Titles[name]);
            }
            StepList.SelectedIndexChanged += new EventHandler(StepList_SelectedIndexChanged);
            mainForm.Activated += new EventHandler(MainForm_Activated);

            if (Names.Count > 0)
            {
                ShowForm(Names[0]);
            }
        }

        /// <summary>
        /// Shows the named step without asking the current one.
        /// </summary>
        public static void ShowForm(string name)
        {
            WizForm form = Forms[name];
            if (form == CurrentForm)
            {
                return;
            }
            IsShowing = true;
            try
            {
                if (CurrentForm != null)
                {
                    CurrentForm.Visible = false;
                }
                CurrentForm = form;
                StepList.SelectedIndex = Names.IndexOf(name);
                form.Visible = true;
                form.BringToFront();
                form.RaiseShown();
            }
            finally
            {
                IsShowing = false;
            }
        }

        internal static void MoveBy(WizForm form, int offset)
        {
            int index = Names.IndexOf(FindName(form)) + offset;
            // The step may already have moved elsewhere through ShowForm inside the handler.
            if (form == CurrentForm && index >= 0 && index < Names.Count)
            {
                ShowForm(Names[index]);
            }
        }

        /// <summary>
        /// The main window's activation goes on to the shown step.
        /// </summary>
        private static void MainForm_Activated(object sender, EventArgs e)
        {
            if (!IsShowing && CurrentForm != null && sender == StepHost.Parent)
            {
                CurrentForm.RaiseActivated();
            }
        }

        private static void StepList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsShowing || StepList.SelectedIndex < 0 || CurrentForm == null)
            {
                return;
            }
            string targetName = Names[StepList.SelectedIndex];
            WizForm current = CurrentForm;
            if (current.RaiseFormSelectionChanged(ref targetName) && CurrentForm == current)
            {
                ShowForm(targetName);
            }
            else
            {
                // Cancelled, or the handler showed another step: the list follows the shown step.
                IsShowing = true;
                StepList.SelectedIndex = Names.IndexOf(FindName(CurrentForm));
                IsShowing = false;
            }
        }

        private static string FindName(WizForm form)
        {
            foreach (string name in Names)
            {
                if (Forms[name] == form)
                {
                    return name;
                }
            }
            return string.Empty;
        }
    }
}
