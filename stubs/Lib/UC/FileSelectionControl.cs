// Stand-in for the maker's file selection control (UC.DI_UCFileSelectionControl): a Browse button,
// the list of chosen files and their count.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevInfo.Lib.DI_LibBAL.Utility.MRU;
using Mono.Data.Sqlite;

namespace DevInfo.UC.DI_UCFileSelectionControl
{
    /// <summary>
    /// A kind of file the user may choose: its caption, extensions (e.g. ".mdb") and MRU key.
    /// </summary>
    [Serializable]
    public class DIFileInfo
    {
        public string Caption { get; set; }
        public List<string> Extensions { get; set; }
        public MRUKey MRUKey { get; set; }

        public DIFileInfo(string caption, string extension, MRUKey mruKey)
            : this(caption, new List<string>(new string[] { extension }), mruKey)
        {
        }

        public DIFileInfo(string caption, List<string> extensions, MRUKey mruKey)
        {
            this.Caption = caption;
            this.Extensions = extensions;
            this.MRUKey = mruKey;
        }
    }

    public class FileSelectionControl : UserControl
    {
        /// <summary>
        /// The tables that a database file must hold.
        /// </summary>
        private static readonly string[] DatabaseTables = new string[] { "Area", "Area_Level", "Indicator", "Unit",
            "Subgroup_Val", "Indicator_Unit_Subgroup", "TimePeriod", "Source", "Data" };

        private Dictionary<MRUKey, DIFileInfo> _FileSelectionTypes = new Dictionary<MRUKey, DIFileInfo>();
        private Label lblCaption = new Label();
        private Button btnBrowse = new Button();
        private ListBox lstFiles = new ListBox();
        private Label lblCount = new Label();

        public FileSelectionControl()
        {
            this.lblCaption.Dock = DockStyle.Top;
            this.lblCaption.Height = 24;
            this.lblCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Dock = DockStyle.Right;
            this.btnBrowse.Width = 90;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.lblCount.Dock = DockStyle.Fill;
            this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCount.Visible = false;
            Panel pnlBottom = new Panel();
            pnlBottom.Dock = DockStyle.Bottom;
            pnlBottom.Height = 28;
            pnlBottom.Controls.Add(this.lblCount);
            pnlBottom.Controls.Add(this.btnBrowse);
            this.lstFiles.Dock = DockStyle.Fill;
            this.lstFiles.HorizontalScrollbar = true;
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(pnlBottom);
            this.Controls.Add(this.lblCaption);
        }

        public bool AllowMultipleSelection { get; set; }
        public string PrefFilePath { get; set; } = string.Empty;
        public bool ShowRegistryOption { get; set; }

        /// <summary>
        /// The kinds of file the Browse button offers; never null.
        /// </summary>
        public Dictionary<MRUKey, DIFileInfo> FileSelectionTypes
        {
            get { return this._FileSelectionTypes; }
            set { this._FileSelectionTypes = value ?? new Dictionary<MRUKey, DIFileInfo>(); }
        }

        /// <summary>
        /// Shows the captions of the file kinds.
        /// </summary>
        public void LoadFileSelectionControl()
        {
            List<string> captions = new List<string>();
            foreach (DIFileInfo info in this._FileSelectionTypes.Values)
            {
                captions.Add(info.Caption);
            }
            this.lblCaption.Text = string.Join(", ", captions.ToArray());
        }

        /// <summary>
        /// Shows how many files are chosen.
        /// </summary>
        public void ShowCounts()
        {
            this.lblCount.Visible = true;
            this.UpdateCount();
        }

        /// <summary>
        /// The full paths of the chosen files.
        /// </summary>
        public List<string> GetSelectedFiles()
        {
            List<string> files = new List<string>();
            foreach (object item in this.lstFiles.Items)
            {
                files.Add(Convert.ToString(item));
            }
            return files;
        }

        public void ClearSelectedItems()
        {
            this.lstFiles.Items.Clear();
            this.UpdateCount();
        }

        /// <summary>
        /// Chooses a file, as the Browse button does; without multiple selection it replaces the
        /// chosen one.
        /// </summary>
        public void AddFile(string path)
        {
            string fullPath = Path.GetFullPath(path);
            if (!this.AllowMultipleSelection)
            {
                this.lstFiles.Items.Clear();
            }
            if (!this.lstFiles.Items.Contains(fullPath))
            {
                this.lstFiles.Items.Add(fullPath);
            }
            this.UpdateCount();
        }

        /// <summary>
        /// True when a file is chosen and the first one opens as a database holding all the tables.
        /// </summary>
        public bool CheckNUpdateDatabaseSchema()
        {
            List<string> files = this.GetSelectedFiles();
            if (files.Count == 0)
            {
                return false;
            }
            try
            {
                List<string> tables = new List<string>();
                using (SqliteConnection connection = new SqliteConnection("Data Source=" + files[0] + ";FailIfMissing=True;Read Only=True"))
                {
                    connection.Open();
                    using (SqliteCommand command = new SqliteCommand("SELECT name FROM sqlite_master WHERE type = 'table'", connection))
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            tables.Add(reader.GetString(0).ToUpperInvariant());
                        }
                    }
                }
                foreach (string table in DatabaseTables)
                {
                    if (!tables.Contains(table.ToUpperInvariant()))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void UpdateCount()
        {
            this.lblCount.Text = this.lstFiles.Items.Count.ToString() + " file(s) selected";
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                List<string> filters = new List<string>();
                foreach (DIFileInfo info in this._FileSelectionTypes.Values)
                {
                    List<string> patterns = new List<string>();
                    foreach (string extension in info.Extensions)
                    {
                        patterns.Add("*" + extension);
                    }
                    string pattern = string.Join(";", patterns.ToArray());
                    filters.Add(info.Caption + " (" + pattern + ")|" + pattern);
                }
                dialog.Filter = string.Join("|", filters.ToArray());
                dialog.Multiselect = this.AllowMultipleSelection;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (string file in dialog.FileNames)
                    {
                        this.AddFile(file);
                    }
                }
            }
        }
    }
}
