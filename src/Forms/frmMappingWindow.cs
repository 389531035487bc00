/*
 * Dialog that defines the rule for one data cell of a datasheet: which data elements to show,
 * which cell address type applies, and a grid of where-clause conditions. The caller sets
 * SelectedDataSheet and CellAddress before the form loads. On load the form fills its controls,
 * applies language texts and then loads any rule already stored under that address. Grid events
 * format cells by element type and clear dependent cells when an element changes. SetReferenceCell
 * lets the caller write a picked address into the active grid cell. OK validates the rule and
 * writes it back into the sheet's DataCells, and only on success raises OKClicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using DevInfo.UC;
using DevInfo.Lib.DI_LibBAL.Utility;
using DevInfo.Lib.DI_LibProfiles.BAL;

using di_Profile_Admin.Common;
using di_Profile_Admin.WhereClauseGrid;
using Infragistics.Win.UltraWinGrid;

namespace di_Profile_Admin.Forms
{
    /// <summary>
    /// For linking datacell with indicator/value querying rule
    /// </summary>
    public class frmMappingWindow : Form, DevInfo.Lib.DI_LibBAL.Utility.ILanguage
    {
        #region Private Members

        private System.ComponentModel.IContainer components = null;
        private ToolTip ToolTip1 = new ToolTip();
        /// <summary>
        /// Re-entrancy guard for WhereClauseGrid_AfterCellUpdate: that handler writes other cells
        /// of the same row, and each write raises AfterCellUpdate again; while this is false those
        /// nested calls do nothing.
        /// </summary>
        private bool IsCellUpdateFinish = true;
        /// <summary>
        /// Starts as a fresh cell for a new rule; ProcessSelectedDataCell replaces it with the
        /// sheet's stored instance when the address already has a rule, so later edits change that
        /// stored object directly.
        /// </summary>
        private DataCell SelectedDataCell = new DataCell();
        /// <summary>
        /// True once an existing rule was found for CellAddress; SaveChanges then skips adding the
        /// cell to the sheet.
        /// </summary>
        private bool IsInEditMode = false;
        /// <summary>
        /// Set only by a click on a grid cell button and cleared on any cell activation or update,
        /// so SetReferenceCell writes an address only right after such a click.
        /// </summary>
        private bool IsCellReferenceButtonClicked = false;

        #region Fields

        private Datasheet _SelectedDataSheet = null;
        private string _CellAddress = string.Empty;
        private bool _ProcessCompleted = false;
        
        #endregion

        #region Controls

        private DevInfo.UC.DI_UCRTLControl.RTLPanel rtlPanel1;
        private DevInfo.UC.DI_UCRTLControl.RTLPanel rtlPanel2;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblCellAddressType;
        private System.Windows.Forms.ComboBox CmbAddressType;
        private System.Windows.Forms.GroupBox grpDefineRule;
        private DevInfo.UC.DI_UCGridControl.DIGridControl WhereClauseGrid;
        private System.Windows.Forms.Label lblWhereClause;
        private System.Windows.Forms.ListView SelectClauseListView;
        private System.Windows.Forms.Label lblDisplayElements;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.GroupBox grpDefaultValues;
        private System.Windows.Forms.ListView lvwDefaultValues;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;

        #endregion

        #region Private Methods

        /// <summary>
        /// Blanks every other cell of the row, the hidden Condition cell included, so a condition
        /// typed for one element is not kept after the element is changed. Cells are matched by
        /// column key, so only the passed cell keeps its value.
        /// </summary>
        private void ClearCellsValue(UltraGridCell cell)
        {
            foreach (UltraGridCell rCell in cell.Row.Cells)
            {
                // Clear rest of the cells except the element cell
                if (rCell.Column.Key != cell.Column.Key)
                {
                    rCell.Value = string.Empty;
                }
            }
        }
        #endregion

        #endregion


        public frmMappingWindow()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes designer components only on an explicit dispose, then lets the base form
        /// release its handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The five default-value items are created in the fixed order Source,
        /// Timeperiod, Indicator, Unit, Subgroup, and ShowDefaultValues addresses them by index 0
        /// to 4. The grid's OnCellChange update mode set here is later replaced by OnUpdate in
        /// SetWhereClauseGridLayout. btnCancel carries DialogResult.Cancel, but btnOK has none, so
        /// OK does not close a modal form by itself.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Source");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Timeperiod");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Indicator");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("Unit");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("Subgroup");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.rtlPanel1 = new DevInfo.UC.DI_UCRTLControl.RTLPanel();
            this.grpDefaultValues = new System.Windows.Forms.GroupBox();
            this.lvwDefaultValues = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.grpDefineRule = new System.Windows.Forms.GroupBox();
            this.WhereClauseGrid = new DevInfo.UC.DI_UCGridControl.DIGridControl();
            this.lblWhereClause = new System.Windows.Forms.Label();
            this.CmbAddressType = new System.Windows.Forms.ComboBox();
            this.SelectClauseListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.lblCellAddressType = new System.Windows.Forms.Label();
            this.lblDisplayElements = new System.Windows.Forms.Label();
            this.rtlPanel2 = new DevInfo.UC.DI_UCRTLControl.RTLPanel();
            this.rtlPanel1.SuspendLayout();
            this.grpDefaultValues.SuspendLayout();
            this.grpDefineRule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WhereClauseGrid)).BeginInit();
            this.rtlPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(627, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(73, 21);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(705, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(73, 21);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // rtlPanel1
            // 
            this.rtlPanel1.BackColor = System.Drawing.Color.White;
            this.rtlPanel1.Controls.Add(this.grpDefaultValues);
            this.rtlPanel1.Controls.Add(this.grpDefineRule);
            this.rtlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtlPanel1.Location = new System.Drawing.Point(0, 0);
            this.rtlPanel1.Name = "rtlPanel1";
            this.rtlPanel1.Size = new System.Drawing.Size(786, 499);
            this.rtlPanel1.TabIndex = 0;
            // 
            // grpDefaultValues
            // 
            this.grpDefaultValues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDefaultValues.Controls.Add(this.lvwDefaultValues);
            this.grpDefaultValues.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpDefaultValues.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpDefaultValues.Location = new System.Drawing.Point(12, 8);
            this.grpDefaultValues.Name = "grpDefaultValues";
            this.grpDefaultValues.Size = new System.Drawing.Size(760, 110);
            this.grpDefaultValues.TabIndex = 3;
            this.grpDefaultValues.TabStop = false;
            this.grpDefaultValues.Text = "Default values";
            // 
            // lvwDefaultValues
            // 
            this.lvwDefaultValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwDefaultValues.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvwDefaultValues.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3});
            this.lvwDefaultValues.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvwDefaultValues.FullRowSelect = true;
            this.lvwDefaultValues.GridLines = true;
            this.lvwDefaultValues.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            listViewItem1.StateImageIndex = 0;
            listViewItem2.StateImageIndex = 0;
            listViewItem3.StateImageIndex = 0;
            this.lvwDefaultValues.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5});
            this.lvwDefaultValues.Location = new System.Drawing.Point(13, 23);
            this.lvwDefaultValues.Name = "lvwDefaultValues";
            this.lvwDefaultValues.Size = new System.Drawing.Size(736, 75);
            this.lvwDefaultValues.TabIndex = 2;
            this.lvwDefaultValues.UseCompatibleStateImageBehavior = false;
            this.lvwDefaultValues.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 121;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Width = 615;
            // 
            // grpDefineRule
            // 
            this.grpDefineRule.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDefineRule.Controls.Add(this.WhereClauseGrid);
            this.grpDefineRule.Controls.Add(this.lblWhereClause);
            this.grpDefineRule.Controls.Add(this.CmbAddressType);
            this.grpDefineRule.Controls.Add(this.SelectClauseListView);
            this.grpDefineRule.Controls.Add(this.lblCellAddressType);
            this.grpDefineRule.Controls.Add(this.lblDisplayElements);
            this.grpDefineRule.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpDefineRule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpDefineRule.Location = new System.Drawing.Point(11, 124);
            this.grpDefineRule.Name = "grpDefineRule";
            this.grpDefineRule.Size = new System.Drawing.Size(762, 369);
            this.grpDefineRule.TabIndex = 2;
            this.grpDefineRule.TabStop = false;
            this.grpDefineRule.Text = "Define Rule";
            // 
            // WhereClauseGrid
            // 
            this.WhereClauseGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.WhereClauseGrid.DisplayLayout.Appearance = appearance1;
            this.WhereClauseGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.WhereClauseGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.WhereClauseGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.WhereClauseGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.WhereClauseGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.WhereClauseGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.WhereClauseGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.WhereClauseGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.WhereClauseGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.WhereClauseGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.WhereClauseGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.WhereClauseGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.WhereClauseGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.TemplateOnTopWithTabRepeat;
            this.WhereClauseGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.WhereClauseGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.WhereClauseGrid.DisplayLayout.Override.BorderStyleRowSelector = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.WhereClauseGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.WhereClauseGrid.DisplayLayout.Override.CellAppearance = appearance8;
            this.WhereClauseGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.WhereClauseGrid.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            this.WhereClauseGrid.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.WhereClauseGrid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlign = Infragistics.Win.HAlign.Left;
            this.WhereClauseGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.WhereClauseGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.WhereClauseGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.WhereClauseGrid.DisplayLayout.Override.RowAppearance = appearance11;
            appearance12.BackColor = System.Drawing.Color.LightGray;
            this.WhereClauseGrid.DisplayLayout.Override.RowSelectorAppearance = appearance12;
            this.WhereClauseGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.WhereClauseGrid.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.XPThemed;
            this.WhereClauseGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
            appearance13.BackColor = System.Drawing.Color.LightGray;
            this.WhereClauseGrid.DisplayLayout.Override.SelectedRowAppearance = appearance13;
            appearance14.BackColor = System.Drawing.SystemColors.ControlLight;
            this.WhereClauseGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance14;
            this.WhereClauseGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.WhereClauseGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.WhereClauseGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.WhereClauseGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WhereClauseGrid.Location = new System.Drawing.Point(13, 201);
            this.WhereClauseGrid.Name = "WhereClauseGrid";
            this.WhereClauseGrid.Size = new System.Drawing.Size(737, 155);
            this.WhereClauseGrid.TabIndex = 3;
            this.WhereClauseGrid.Text = "diGridControl1";
            this.WhereClauseGrid.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChange;
            this.WhereClauseGrid.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.WhereClauseGrid_ClickCellButton);
            this.WhereClauseGrid.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.WhereClauseGrid_AfterCellUpdate);
            this.WhereClauseGrid.BeforeCellActivate += new Infragistics.Win.UltraWinGrid.CancelableCellEventHandler(this.WhereClauseGrid_BeforeCellActivate);
            // 
            // lblWhereClause
            // 
            this.lblWhereClause.AutoSize = true;
            this.lblWhereClause.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWhereClause.Location = new System.Drawing.Point(11, 185);
            this.lblWhereClause.Name = "lblWhereClause";
            this.lblWhereClause.Size = new System.Drawing.Size(74, 13);
            this.lblWhereClause.TabIndex = 2;
            this.lblWhereClause.Text = "Where Clause";
            // 
            // CmbAddressType
            // 
            this.CmbAddressType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbAddressType.FormattingEnabled = true;
            this.CmbAddressType.Location = new System.Drawing.Point(14, 41);
            this.CmbAddressType.Name = "CmbAddressType";
            this.CmbAddressType.Size = new System.Drawing.Size(311, 21);
            this.CmbAddressType.TabIndex = 1;
            this.CmbAddressType.SelectedIndexChanged += new System.EventHandler(this.CmbAddressType_SelectedIndexChanged);
            // 
            // SelectClauseListView
            // 
            this.SelectClauseListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SelectClauseListView.CheckBoxes = true;
            this.SelectClauseListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.SelectClauseListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SelectClauseListView.FullRowSelect = true;
            this.SelectClauseListView.GridLines = true;
            this.SelectClauseListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.SelectClauseListView.HideSelection = false;
            this.SelectClauseListView.Location = new System.Drawing.Point(13, 87);
            this.SelectClauseListView.Name = "SelectClauseListView";
            this.SelectClauseListView.Size = new System.Drawing.Size(311, 89);
            this.SelectClauseListView.TabIndex = 1;
            this.SelectClauseListView.UseCompatibleStateImageBehavior = false;
            this.SelectClauseListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 300;
            // 
            // lblCellAddressType
            // 
            this.lblCellAddressType.AutoSize = true;
            this.lblCellAddressType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCellAddressType.Location = new System.Drawing.Point(11, 23);
            this.lblCellAddressType.Name = "lblCellAddressType";
            this.lblCellAddressType.Size = new System.Drawing.Size(67, 13);
            this.lblCellAddressType.TabIndex = 0;
            this.lblCellAddressType.Text = "Cell address ";
            // 
            // lblDisplayElements
            // 
            this.lblDisplayElements.AutoSize = true;
            this.lblDisplayElements.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDisplayElements.Location = new System.Drawing.Point(9, 69);
            this.lblDisplayElements.Name = "lblDisplayElements";
            this.lblDisplayElements.Size = new System.Drawing.Size(149, 13);
            this.lblDisplayElements.TabIndex = 0;
            this.lblDisplayElements.Text = "Data elements to be displayed";
            // 
            // rtlPanel2
            // 
            this.rtlPanel2.BackColor = System.Drawing.Color.White;
            this.rtlPanel2.Controls.Add(this.btnOK);
            this.rtlPanel2.Controls.Add(this.btnCancel);
            this.rtlPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.rtlPanel2.Location = new System.Drawing.Point(0, 499);
            this.rtlPanel2.Name = "rtlPanel2";
            this.rtlPanel2.Size = new System.Drawing.Size(786, 28);
            this.rtlPanel2.TabIndex = 1;
            // 
            // frmMappingWindow
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(786, 527);
            this.ControlBox = false;
            this.Controls.Add(this.rtlPanel1);
            this.Controls.Add(this.rtlPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmMappingWindow";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#Linking Window";
            this.Load += new System.EventHandler(this.frmMappingWindow_Load);
            this.rtlPanel1.ResumeLayout(false);
            this.grpDefaultValues.ResumeLayout(false);
            this.grpDefineRule.ResumeLayout(false);
            this.grpDefineRule.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WhereClauseGrid)).EndInit();
            this.rtlPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Event Handlers

        #region Windows form Events

        /// <summary>
        /// Pumps pending messages and repaints first so the window is drawn before the wait cursor
        /// is shown and the slower filling begins.
        /// </summary>
        private void frmMappingWindow_Load(object sender, EventArgs e)
        {
            //Show the wait Cursor
            Application.DoEvents();
            this.Refresh();
            this.Cursor = Cursors.WaitCursor;

            //set the all the controls
            SetControls();

            //apply the language settings
            ApplyLanguageSettings();

            // Runs after ApplyLanguageSettings, so when a sheet is set the language title is
            // replaced by the cell-rule title from DisplayCellAddress.
            ProcessSelectedDataCell();

            //Show the default Cursor
            this.Cursor = Cursors.Default;
        }

        #region Ok And Cancel Button Events

        /// <summary>
        /// OKClicked and ProcessCompleted are reached only when SaveChanges accepts the rule; on an
        /// invalid rule the message is shown and the form stays as it is.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (SaveChanges())
            {
                if (OKClicked != null)
                {
                    OKClicked(sender, e);
                }
                ProcessCompleted = true;
            }
        }

        /// <summary>
        /// Cancel discards nothing explicitly: in edit mode SelectedDataCell is the sheet's stored
        /// object, and it is changed only by SaveChanges or the address-type combo.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (CancelClicked != null)
            {
                CancelClicked(sender, e);
            }
            ProcessCompleted = true;
        }

        #endregion

        #endregion

        #region WhereClauseGrid Events

        private void WhereClauseGrid_ClickCellButton(object sender, CellEventArgs e)
        {
            // Marks that the next SetReferenceCell call may fill the active cell.
            IsCellReferenceButtonClicked = true;
        }

        private void WhereClauseGrid_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            // Any edit ends a pending cell-reference pick.
            IsCellReferenceButtonClicked = false;

            // Here we are handling the case when user changes the element from combobox after selecting the particular element in WhereClauseGrid
            // for example: if user first selects the element and then enter the condition for it
            // and then change the previously selected element to some other, we need to clear the condition
            // other wise it will never get callled

            if (IsCellUpdateFinish)
            {
                // Cleared before writing cells so the nested AfterCellUpdate calls raised by those
                // writes return at once; restored at the end.
                IsCellUpdateFinish = false;
                if (e.Cell.Column.Key == "Element")
                {
                    this.ClearCellsValue(e.Cell);
                }

                else if (e.Cell.Column.Key == "Column1")
                {
                    // Rows with no element yet are treated as Source, the same default
                    // BeforeCellActivate uses.
                    WhereClauseElementsType whereClauseElementsType = WhereClauseElementsType.Source;
                    if (e.Cell.Row.Cells["Element"] != null && !string.IsNullOrEmpty(e.Cell.Row.Cells["Element"].Text))
                        whereClauseElementsType = RulesHelper.WhereClauseElementsList.GetWhereClauseElementType(e.Cell.Row.Cells["Element"].Text);

                    // Only Dynamic and Composite elements get their Column2 and Column3 reset when
                    // Column1 changes; other element types keep them.
                    if (whereClauseElementsType == WhereClauseElementsType.Dynamic
                        || whereClauseElementsType == WhereClauseElementsType.Composite)
                    {
                        e.Cell.Row.Cells["Column2"].Value = string.Empty;
                        e.Cell.Row.Cells["Column3"].Value = string.Empty;

                        // For a Dynamic value, the address type fills the rest of the row: with
                        // Column, Column2 becomes "Column" and Column3 the dynamic address of the
                        // cell above CellAddress; with Row, "Row" and the address of the cell to
                        // the left. With any other address type both stay empty.
                        if (e.Cell.Value.ToString() == "Dynamic")
                        {
                            //cell address type column and cell address is displayed in cell id row
                            if (SelectedDataCell.AddressType == CellAddressType.Column)
                            {
                                e.Cell.Row.Cells["Column2"].Value = "Column";
                                e.Cell.Row.Cells["Column3"].Value = RulesHelper.GetAboveCellDynamicAddress(CellAddress);
                            }
                            //cell address type row and cell address is displayed in cell id column
                            else if (SelectedDataCell.AddressType == CellAddressType.Row)
                            {
                                e.Cell.Row.Cells["Column2"].Value = "Row";
                                e.Cell.Row.Cells["Column3"].Value = RulesHelper.GetLeftCellDynamicAddress(CellAddress);
                            }
                        }
                    }
                }

                IsCellUpdateFinish = true;
            }
        }

        /// <summary>
        /// Formats a cell just before it becomes active, so each cell shows the editor that fits
        /// its row's element type at the time it is entered.
        /// </summary>
        private void WhereClauseGrid_BeforeCellActivate(object sender, CancelableCellEventArgs e)
        {
            IsCellReferenceButtonClicked = false;

            if (e.Cell.Column.Key == "Element")
            {
                // The Element column always edits through the shared element value list as a
                // drop-down list, so only listed elements can be chosen.
                e.Cell.ValueList = di_Profile_Admin.WhereClauseGrid.WhereClauseGridRowManager.ElementValueList;
                e.Cell.Column.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            }
            else
            {
                WhereClauseElementsType whereClauseElementsType = WhereClauseElementsType.Source;

                if (e.Cell.Row.Cells["Element"] != null && !string.IsNullOrEmpty(e.Cell.Row.Cells["Element"].Text))
                    whereClauseElementsType = RulesHelper.WhereClauseElementsList.GetWhereClauseElementType(e.Cell.Row.Cells["Element"].Text);

                // One row manager per element type decides how Column1 to Column3 are edited;
                // AutoEdit is turned off for each of these columns.
                WhereClauseGridRowManager rowManager = WhereClauseGridRowManagerFactory.CreateInstance(whereClauseElementsType);
                switch (e.Cell.Column.Key)
                {
                    case "Column1":
                        e.Cell.Column.AutoEdit = false;
                        rowManager.FormatColumn1(e.Cell);
                        break;
                    case "Column2":
                        rowManager.FormatColumn2(e.Cell);
                        e.Cell.Column.AutoEdit = false;
                        break;
                    case "Column3":
                        rowManager.FormatColumn3(e.Cell);
                        e.Cell.Column.AutoEdit = false;
                        break;
                }
            }
        }

        #endregion

        #endregion


        #region My Methods

        #region Private Methods

        //PRIVATE FUNCTION TO SAVE CHANGES AND CHECK VALIDATIONS
        private bool SaveChanges()
        {
            // IsValid turns false only through IsInvalidRule; the cell is written to the sheet
            // only while it stays true.
            bool IsValid = true;
            bool IsInvalidRule = false;

            try
            {
                // Rebuilds the rule's data elements from the checked list items before the count
                // check, so the check sees the current ticks.
                this.UpdateSelectClauseDataElements();

                // Check whether at least one check box is checked
                //SAVE ONLY IF USER HAS CHECKED ANY CHECKBOX
                if (SelectedDataCell.Rule.DataElements.Count == 0)
                {
                    IsInvalidRule = true;
                }
                //Check whether where clause is valid
                if (!IsInvalidRule)
                {
                    // The grid holds edits and new rows until UpdateData (UpdateMode.OnUpdate), so
                    // they are committed to the table before it is read.
                    this.WhereClauseGrid.UpdateData();
                    // The DataSource is taken as the DataTable that SetWhereClauseGridLayout or
                    // SetSavedWhereClauseElementsNRules assigned.
                    DataTable table = (DataTable)WhereClauseGrid.DataSource;
                    //Accepting changes because whenever  we update rows is the grid they marked added
                    table.AcceptChanges();

                    // Fills the Condition column from the other columns of each row; the loop
                    // below rejects the rule if any row ends with an empty Condition.
                    WhereClauseGridRowManager.SetConditionColumn(table);

                    //If where clause not defined, then condition is invalid
                    if (table.Rows.Count == 0)
                    {
                        // An empty grid is rejected too, so a valid rule has at least one checked
                        // data element and one where-clause row.
                        IsInvalidRule = true;
                    }
                    //Check whether where clause is valid
                    foreach (DataRow row in table.Rows)
                    {
                        if (string.IsNullOrEmpty(Convert.ToString(row["Condition"])))
                        {
                            IsInvalidRule = true;
                            break;
                        }
                    }
                }

                if (IsInvalidRule)
                {
                    IsValid = false;
                    // Show a message that the equation is invalid
                    LanguageStrings.ShowMessageBox(LanguageStrings.InvalidValue, false);
                }

                //If all the conditions are valid then update where clause otherwise return false
                if (IsValid)
                {
                    //Updating where clause each time
                    //on Save action
                    UpdateWhereClause();

                    //to handle case: when user edit/add new cell rule 
                    //if not present starts
                    if (!IsInEditMode)
                    {
                        // A new rule is added under CellAddress only if that key is still free, so
                        // a rule already stored there is never replaced here.
                        if (!SelectedDataSheet.DataCells.ContainsKey(CellAddress))
                        {
                            SelectedDataSheet.DataCells.Add(CellAddress, SelectedDataCell);
                        }                        
                    }
                    //to handle case: when user edit/add new cell rule 
                    //if not present ends
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and not rethrown; the method still returns IsValid.
                LanguageStrings.ShowErrorMessageBox(ex);
            }

            return IsValid;
        }

        /// <summary>
        /// Method to set all the controls
        /// </summary>
        /// <returns></returns>
        private void SetControls()
        {
            // Order matters: the address combo needs CellAddress, and ShowDefaultValues needs
            // SelectedDataSheet to be set already.
            FillAddressTypeCombo();

            FillSelectClauseList();

            SetWhereClauseGridLayout();

            ShowDefaultValues();
        }

        private void SetControlFrmConditions()
        {
        }

        /// <summary>
        /// Appends the sheet's source and time period, then resolves the sheet's IUS value into
        /// names. IUS is split on "~" and read as indicator, unit and subgroup GIds in positions 0,
        /// 1 and 2, so a non-empty value needs at least three parts. SubItems are appended, not
        /// replaced, so this runs once per form.
        /// </summary>
        private void ShowDefaultValues()
        {
            string indID = string.Empty;
            string unitID = string.Empty;
            string subgroupID = string.Empty;

            lvwDefaultValues.Items[0].Text = DILanguage.GetLanguageString("SOURCE");
            lvwDefaultValues.Items[0].SubItems.Add(SelectedDataSheet.SRC);

            lvwDefaultValues.Items[1].Text = DILanguage.GetLanguageString("Timeperiod");
            lvwDefaultValues.Items[1].SubItems.Add(SelectedDataSheet.TP);

            lvwDefaultValues.Items[2].Text = DILanguage.GetLanguageString("INDICATOR");
            lvwDefaultValues.Items[3].Text = DILanguage.GetLanguageString("UNIT");
            lvwDefaultValues.Items[4].Text = DILanguage.GetLanguageString("SUBGROUP");

            if (!string.IsNullOrEmpty(SelectedDataSheet.IUS))
            {
                string[] splitIUS = DICommon.SplitString(SelectedDataSheet.IUS, "~");
                indID = splitIUS[0];
                unitID = splitIUS[1];
                subgroupID = splitIUS[2];

                DataTable dtIUS = Utility.DbDatabase.IUSTable;
                // Quotes are removed from each GId before it goes into the Select filter text.
                DataRow[] dr = dtIUS.Select("Indicator_GId='" + DICommon.RemoveQuotes(indID) + "' and Unit_GId='" + DICommon.RemoveQuotes(unitID) + "' and Subgroup_Val_GId='" + DICommon.RemoveQuotes(subgroupID) + "'");
                foreach (DataRow r in dr)
                {
                    lvwDefaultValues.Items[2].SubItems.Add(Convert.ToString(r["Indicator_Name"]));
                    lvwDefaultValues.Items[3].SubItems.Add(Convert.ToString(r["Unit_Name"]));
                    lvwDefaultValues.Items[4].SubItems.Add(Convert.ToString(r["Subgroup_Val"]));
                    // Only the first matching IUS row is shown; with no match the Indicator, Unit
                    // and Subgroup rows keep just their labels.
                    break;
                }
            }
        }

        /// <summary>
        /// Also runs when FillAddressTypeCombo selects index 0, so a new cell gets the first
        /// address type before any user choice. The entry showing CellAddress stands for
        /// CellReference, since that text is not a key of Utility.AddressTypes; every other entry
        /// is looked up there.
        /// </summary>
        private void CmbAddressType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(this.CmbAddressType.Text))
            {
                if (this.CmbAddressType.Text == CellAddress)
                {
                    SelectedDataCell.AddressType = CellAddressType.CellReference;
                }
                else
                {
                    SelectedDataCell.AddressType = Utility.AddressTypes[CmbAddressType.Text];
                }
            }
        }

        /// <summary>
        /// Fills address type combo box
        /// </summary>
        private void FillAddressTypeCombo()
        {
            // Lists the keys of Utility.AddressTypes in their enumeration order, but the
            // CellReference type is shown as the cell's own address instead of its key.
            foreach (string one in Utility.AddressTypes.Keys)
            {
                if (Utility.AddressTypes[one] == CellAddressType.CellReference)
                {
                    CmbAddressType.Items.Add(CellAddress);
                }
                else
                {
                    CmbAddressType.Items.Add(one);
                }
            }

            if (CmbAddressType.Items.Count > 0)
            {
                CmbAddressType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Displays cell address which user has selected on sheet
        /// </summary>
        private void DisplayCellAddress()
        {
            // Replaces whatever title ApplyLanguageSettings set.
            this.Text = "Data cell rule: " + SelectedDataCell.CellAddress;
        }


        /// <summary>
        /// Fills The List view with selected data rule elements
        /// </summary>
        private void FillSelectClauseList()
        {
            // Items are collected first and added in one AddRange.
            List<ListViewItem> arrChkBox = new List<ListViewItem>();
            ListViewItem item = null;
            // Clear all the previous entries
            this.SelectClauseListView.Items.Clear();
            this.SelectClauseListView.Sorting = SortOrder.Ascending;

            foreach (RulesElementInfo oneItem in RulesHelper.SelectClauseElementsList)
            {
                item = new ListViewItem();
                item.Text = oneItem.ElementTextValue;
                // The Tag holds the element key, which UpdateSelectClauseDataElements and
                // SetSavedSelectClauseElements cast to SelectClauseElementsType, so keys must be
                // of that type.
                item.Tag = oneItem.ElementKeyValue;
                arrChkBox.Add(item);
            }
                       
            this.SelectClauseListView.Items.AddRange(arrChkBox.ToArray());
            this.SelectClauseListView.Refresh();
            this.SelectClauseListView.View = View.Details;

            // The single column is 30 pixels narrower than the list, 311 - 30 = 281 at the
            // designer size.
            this.SelectClauseListView.Columns[0].Width = SelectClauseListView.Width - 30;

            this.SelectClauseListView.Sort();
        }
        /// <summary>
        /// Sets data and other properties of the grid rows
        /// </summary>
        private void SetWhereClauseGridLayout()
        {
            // Builds a fresh where-clause table with Element, Column1 to Column3 and a hidden
            // Condition column that SaveChanges fills.
            this.WhereClauseGrid.SetUltraGrid();
            //Configure headers and formatting
            this.WhereClauseGrid.DataSource = WhereClauseGridRowManager.GetWhereClauseTable();
            this.WhereClauseGrid.Columns["Condition"].CellActivation = Activation.AllowEdit;
            this.WhereClauseGrid.Columns["Condition"].Hidden = true;


            this.WhereClauseGrid.Columns["Element"].Header.Caption = "by field";
            this.WhereClauseGrid.Columns["Column1"].Header.Caption = "Value is equal to";
            this.WhereClauseGrid.Columns["Column2"].Header.Caption = string.Empty;
            this.WhereClauseGrid.Columns["Column3"].Header.Caption = string.Empty;

            // Edits stay in the grid until UpdateData is called, which SaveChanges does before
            // reading the table.
            this.WhereClauseGrid.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnUpdate;

            this.WhereClauseGrid.DisplayLayout.Bands[0].Override.AllowAddNew = AllowAddNew.TemplateOnTopWithTabRepeat;
            // Starts a new row in the first band.
            this.WhereClauseGrid.DisplayLayout.Bands[0].AddNew();
            // Integer half of the grid width, 737 / 2 = 368 at the designer size.
            this.WhereClauseGrid.Columns["Column1"].Width = WhereClauseGrid.Width / 2;
            WhereClauseGrid.DisplayLayout.Override.ColumnAutoSizeMode = ColumnAutoSizeMode.Default;
        }

        /// <summary>
        /// Saves selected data elements checkboxes
        /// </summary>
        private void UpdateSelectClauseDataElements()
        {
            // Cleared first so unchecked items drop out; the rule ends with exactly the checked
            // items, in the order the list returns them.
            SelectedDataCell.Rule.DataElements.Clear();

            foreach (ListViewItem item in SelectClauseListView.CheckedItems)
            {
                SelectedDataCell.Rule.DataElements.Add((SelectClauseElementsType)item.Tag);
            }
        }

        /// <summary>
        /// Saves complex equation for a data cell rule
        /// </summary>
        private void UpdateWhereClause()
        {
            // Rebuilds the rule's where-clause list from the grid on every save, so rows deleted
            // in the grid also leave the rule.
            SelectedDataCell.Rule.WhereClauseElements.Clear();

            WhereClauseElementInfo oneWhereClauseElement;
            foreach (UltraGridRow row in this.WhereClauseGrid.Rows)
            {
                //Where clause element that is saved to data source and added to data cell rule
                if (row.Cells[0] != null)
                {
                    // Element type comes from the first cell's display text, and the condition
                    // stored is the second cell's value.
                    oneWhereClauseElement = new WhereClauseElementInfo();
                    oneWhereClauseElement.ElementType = RulesHelper.WhereClauseElementsList.GetWhereClauseElementType(row.Cells[0].Text);
                    oneWhereClauseElement.Condition = Convert.ToString(row.Cells[1].Value);

                    SelectedDataCell.Rule.WhereClauseElements.Add(oneWhereClauseElement);
                }
            }
        }

        /// <summary>
        /// Method to display selected Data cell on mapping window
        /// </summary>
        private void ProcessSelectedDataCell()
        {
            // Does nothing when no sheet is set, so the cell keeps its fresh state and the title
            // stays as the language settings left it.
            if (_SelectedDataSheet != null)
            {
                if (_SelectedDataSheet.DataCells.ContainsKey(_CellAddress))
                {
                    IsInEditMode = true;
                    SelectedDataCell = _SelectedDataSheet.DataCells[_CellAddress];

                    //Show form controls for diplaying saved cell rule
                    this.ShowCellInfo();
                }

                //if cell address not present add new item
                //means user click on mapping window
                //for the first time 
                if (!IsInEditMode)
                {
                    // A new cell only gets its address here; it reaches the sheet's DataCells when
                    // SaveChanges succeeds.
                    SelectedDataCell.CellAddress = _CellAddress;
                }

                this.DisplayCellAddress();
            }        
        }


        /// <summary>
        /// Function to Show data cell information on form
        /// </summary>
        private void ShowCellInfo()
        {
            //Address type
            foreach (string one in Utility.AddressTypes.Keys)
            {
                // Maps the stored type back to a combo entry: CellReference is shown as the cell's
                // address and other types by their key. Setting the text on this drop-down list
                // selects the matching item and can raise SelectedIndexChanged, which writes the
                // same type back.
                if (Utility.AddressTypes[one] == SelectedDataCell.AddressType)
                {
                    // CellReference is listed under the cell address (see FillAddressTypeCombo).
                    CmbAddressType.Text = SelectedDataCell.AddressType == CellAddressType.CellReference ? CellAddress : one;
                }
            }

            // check already saved value
            this.SetSavedSelectClauseElements();

            // Set saved elements and rules
            this.SetSavedWhereClauseElementsNRules();
        }

        /// <summary>
        /// Ticks each list item whose Tag equals a stored data element; the inner break stops at
        /// the first matching item.
        /// </summary>
        private void SetSavedSelectClauseElements()
        {
            foreach (SelectClauseElementsType one in SelectedDataCell.Rule.DataElements)
            {
                foreach (ListViewItem item in SelectClauseListView.Items)
                {
                    if(one == (SelectClauseElementsType)item.Tag)
                    {
                        item.Checked = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new table from the stored where-clause elements and replaces the grid's data
        /// source with it, dropping the table SetWhereClauseGridLayout assigned.
        /// </summary>
        private void SetSavedWhereClauseElementsNRules()
        {
            //Get the datatable of where clause grid
            DataTable dt = WhereClauseGridRowManager.GetWhereClauseTable();
            DataRow dataRow;

            //Add where clause elements which are existing in the collection
            foreach (WhereClauseElementInfo oneElement in SelectedDataCell.Rule.WhereClauseElements)
            {
                dataRow = dt.NewRow();
                dataRow["Element"] = RulesHelper.WhereClauseElementsList.GetWhereClauseElementText((int)oneElement.ElementType);
                dataRow["Condition"] = oneElement.Condition;

                // The row manager for the element's type fills the row's other columns from the
                // stored element.
                WhereClauseGridRowManager currentRowManager = WhereClauseGridRowManagerFactory.CreateInstance(oneElement.ElementType);
                currentRowManager.ProcessDataRow(oneElement, dataRow);

                dt.Rows.Add(dataRow);
            }

            // Accepted so the loaded rows start unchanged.
            dt.AcceptChanges();
            this.WhereClauseGrid.DataSource = dt;
        }

        #endregion

        #endregion
        #region My Properties
        public Datasheet SelectedDataSheet
        {
            get { return _SelectedDataSheet; }
            set { _SelectedDataSheet = value; }
        }
        /// <summary>
        /// Key into SelectedDataSheet.DataCells; it is also shown as the combo entry for the
        /// CellReference type and used to compute dynamic addresses.
        /// </summary>
        public string CellAddress
        {
            get { return _CellAddress; }
            set { _CellAddress = value; }
        }
        /// <summary>
        /// Set to true after a valid OK or after Cancel; the form never sets it back to false.
        /// </summary>
        public bool ProcessCompleted
        {
            get { return _ProcessCompleted; }
            set { _ProcessCompleted = value; }
        }
        #endregion


        #region ILanguage Members

        public event EventHandler OKClicked;
        public event EventHandler CancelClicked;
        public void ApplyLanguageSettings()
        {
            // The tooltip is recreated so tips from an earlier call are dropped before new ones
            // are set.
            if (ToolTip1 != null)
            {
                ToolTip1.Dispose();
                ToolTip1 = new ToolTip();
            }

            // Without a language file only the English tooltips and title are set; group and label
            // texts keep their designer values.
            if (string.IsNullOrEmpty(Utility.DefaultLanguageFilePath))
            {
                this.ToolTip1.SetToolTip(this.btnOK, "OK");
                this.ToolTip1.SetToolTip(this.btnCancel, "Cancel");
                this.Text = "Link window ";
            }
            else
            {
                this.ToolTip1.SetToolTip(this.btnOK, DILanguage.GetLanguageString("OK"));
                this.ToolTip1.SetToolTip(this.btnCancel, DILanguage.GetLanguageString("CANCEL"));
                this.Text = DILanguage.GetLanguageString("LINK_WINDOW");

                grpDefaultValues.Text = DILanguage.GetLanguageString("DEFAULT_VALUES");
                grpDefineRule.Text = DILanguage.GetLanguageString("DEFINE_RULE");
                lblCellAddressType.Text = DILanguage.GetLanguageString("CELL_ADDRESS_TYPE");
                lblDisplayElements.Text = DILanguage.GetLanguageString("DATA_ELEMENTS_TO_BE_DISPLAYED");
                lblWhereClause.Text = DILanguage.GetLanguageString("WHERE_CLAUSE");
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sets reference to the cell which is selected by user
        /// </summary>
        /// <param name="address">cell address</param>
        public void SetReferenceCell(string address)
        {
            // Writes only when the last grid action was a cell-button click and a cell is active;
            // otherwise the address is ignored.
            if (IsCellReferenceButtonClicked)
            {
                if (WhereClauseGrid.ActiveCell != null)
                {
                    WhereClauseGrid.ActiveCell.Value = address;
                }
            }
        }

        #endregion
    }
}
