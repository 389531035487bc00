// Stand-in for the maker's tree controls (UC.DI_UCTreeControl, UC.DI_UCTreeSelectionControl): the
// database's areas as a tree, ticked by the user.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevInfo.Lib.DI_LibDAL.Connection;
using DevInfo.Lib.DI_LibDAL.Queries;
using DIUserPreference = DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference;

namespace DevInfo.UC.DI_UCTreeControl
{
    public enum TreeType
    {
        Area
    }

    public enum TreeDisplayType
    {
        Normal,
        CheckBox
    }

    /// <summary>
    /// The tree view; each node's Name is its NId.
    /// </summary>
    public class DITreeControl : TreeView
    {
        private TreeDisplayType _AreaTreeDisplay = TreeDisplayType.Normal;

        /// <summary>
        /// CheckBox shows a check box on each area.
        /// </summary>
        public TreeDisplayType AreaTreeDisplay
        {
            get { return this._AreaTreeDisplay; }
            set
            {
                this._AreaTreeDisplay = value;
                this.CheckBoxes = (value == TreeDisplayType.CheckBox);
            }
        }
    }
}

namespace DevInfo.UC.DI_UCTreeSelectionControl
{
    using DevInfo.UC.DI_UCTreeControl;

    public class TreeSelectionControl : UserControl
    {
        private Label lblTitle = new Label();
        private DITreeControl _DITreeControl = new DITreeControl();
        private DIUserPreference _UserPrefences = new DIUserPreference();
        private Color _GlobalColor = Color.FromArgb(36, 62, 148);

        public TreeSelectionControl()
        {
            this.lblTitle.Text = "Area";
            this.lblTitle.Dock = DockStyle.Top;
            this.lblTitle.Height = 24;
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.BackColor = this._GlobalColor;
            this._DITreeControl.Dock = DockStyle.Fill;
            this.Controls.Add(this._DITreeControl);
            this.Controls.Add(this.lblTitle);
        }

        public bool DockToHorizontal { get; set; }
        public ICType IndicatorClassificationType { get; set; }
        public bool IsAutoFill { get; set; }
        public int LinesPerPage { get; set; }
        public bool Paging { get; set; }
        public bool ShowAreaLevelSelector { get; set; }
        public bool ShowAreaMapForSelection { get; set; }
        public bool ShowAutoSelector { get; set; }
        public bool ShowIUSButton { get; set; }
        public bool ShowSearchIcon { get; set; }
        public string TempFolderPath { get; set; } = string.Empty;
        public TreeType TreeType { get; set; }

        public DITreeControl DITreeControl
        {
            get { return this._DITreeControl; }
        }

        /// <summary>
        /// Colours the title bar.
        /// </summary>
        public Color GlobalColor
        {
            get { return this._GlobalColor; }
            set
            {
                this._GlobalColor = value;
                this.lblTitle.BackColor = value;
            }
        }

        /// <summary>
        /// The NIds of the ticked areas, in tree order.
        /// </summary>
        public List<string> SelectedNIds
        {
            get
            {
                List<string> nids = new List<string>();
                this.CollectChecked(this._DITreeControl.Nodes, nids);
                return nids;
            }
        }

        /// <summary>
        /// The preferences; UserSelection.AreaNIds holds the ticked NIds, comma-joined. Setting it
        /// ticks exactly those areas.
        /// </summary>
        public DIUserPreference UserPrefences
        {
            get
            {
                this.StoreTicks();
                return this._UserPrefences;
            }
            set
            {
                this._UserPrefences = value ?? new DIUserPreference();
                this.ApplyTicks();
            }
        }

        /// <summary>
        /// Loads the database's areas as a tree by parent, replacing the tree shown and its ticks.
        /// </summary>
        public void LoadTreeSelectionControl(DIConnection connection, DIQueries queries, string languageFile, string tempFolder)
        {
            this._UserPrefences.UserSelection.AreaNIds = string.Empty;
            this.TempFolderPath = tempFolder;
            DataTable areas = connection.ExecuteDataTable("SELECT Area_NId, Area_Parent_NId, Area_ID, Area_Name, Area_Level FROM Area ORDER BY Area_ID");
            Dictionary<string, TreeNode> nodes = new Dictionary<string, TreeNode>();
            foreach (DataRow row in areas.Rows)
            {
                string nid = Convert.ToString(row["Area_NId"]);
                nodes[nid] = new TreeNode(Convert.ToString(row["Area_Name"]) + " (" + Convert.ToString(row["Area_ID"]) + ")");
                nodes[nid].Name = nid;
            }
            this._DITreeControl.BeginUpdate();
            this._DITreeControl.Nodes.Clear();
            foreach (DataRow row in areas.Rows)
            {
                TreeNode node = nodes[Convert.ToString(row["Area_NId"])];
                TreeNode parent;
                if (nodes.TryGetValue(Convert.ToString(row["Area_Parent_NId"]), out parent) && parent != node)
                {
                    parent.Nodes.Add(node);
                }
                else
                {
                    this._DITreeControl.Nodes.Add(node);
                }
            }
            this.ApplyTicks();
            this._DITreeControl.ExpandAll();
            this._DITreeControl.EndUpdate();
        }

        /// <summary>
        /// Copies the ticks of a loaded tree into UserPrefences.
        /// </summary>
        private void StoreTicks()
        {
            if (this._DITreeControl.Nodes.Count > 0)
            {
                this._UserPrefences.UserSelection.AreaNIds = string.Join(",", this.SelectedNIds.ToArray());
            }
        }

        private void ApplyTicks()
        {
            List<string> nids = new List<string>(Convert.ToString(this._UserPrefences.UserSelection.AreaNIds).Split(
                new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            this.SetChecked(this._DITreeControl.Nodes, nids);
        }

        private void SetChecked(TreeNodeCollection nodes, List<string> nids)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = nids.Contains(node.Name);
                this.SetChecked(node.Nodes, nids);
            }
        }

        private void CollectChecked(TreeNodeCollection nodes, List<string> nids)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Checked)
                {
                    nids.Add(node.Name);
                }
                this.CollectChecked(node.Nodes, nids);
            }
        }
    }
}
