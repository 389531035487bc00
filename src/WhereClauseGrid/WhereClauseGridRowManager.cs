/*
 * Base class and row managers for the where-clause grid. Each row of the table made by
 * GetWhereClauseTable holds an element, its condition and three editable columns. ProcessDataRow
 * fills a row from a saved WhereClauseElementInfo, and FormatColumn1 to FormatColumn3 set each
 * cell's editor. SetConditionColumn works the other way: for each row it gets a manager from
 * WhereClauseGridRowManagerFactory and writes that manager's GetConditionValue into Condition. The
 * managers differ in what Condition holds: a unit GId, the text itself for SRC part 2, an area
 * level name, or nothing.
 */
using System;
using System.Collections.Generic;
using Infragistics.Win;
using DevInfo.Lib.DI_LibProfiles.BAL;
using System.Data;
using DevInfo.Lib.DI_LibBAL.Utility;
using DevInfo.Lib.DI_LibDAL.Queries;
using Microsoft.VisualBasic;
using Infragistics.Win.UltraWinGrid;
using static di_Profile_Admin.Common.Utility;

namespace di_Profile_Admin.WhereClauseGrid
{
    abstract class WhereClauseGridRowManager
    {
        /// <summary>
        /// One list of element choices shared by every manager, built from
        /// RulesHelper.WhereClauseElementsList by the static constructor the first time the class
        /// is used.
        /// </summary>
        internal static ValueList ElementValueList;

        static WhereClauseGridRowManager()
        {
            ElementValueList = new ValueList();
            ValueListItem item;
            foreach (RulesElementInfo elementInfo in RulesHelper.WhereClauseElementsList)
            {
                item = new ValueListItem();
                item.DisplayText = elementInfo.ElementTextValue;
                item.DataValue = elementInfo.ElementKeyValue;
                ElementValueList.ValueListItems.Add(item);
            }
        }

        /// <summary>
        /// All five columns hold untyped strings, and their names match the
        /// WhereClauseGridColumnsName constants.
        /// </summary>
        internal static DataTable GetWhereClauseTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Element");
            table.Columns.Add("Condition");
            table.Columns.Add("Column1");
            table.Columns.Add("Column2");
            table.Columns.Add("Column3");
            table.AcceptChanges();
            return table;
        }

        internal abstract void FormatColumn1(UltraGridCell gridCell);

        /// <summary>
        /// By default columns 2 and 3 are disabled; subclasses override these methods to enable
        /// them.
        /// </summary>
        internal virtual void FormatColumn2(UltraGridCell gridCell)
        {
            DisableColumn(gridCell);
        }

        internal virtual void FormatColumn3(UltraGridCell gridCell)
        {
            DisableColumn(gridCell);
        }

        protected abstract void ProcessDataRowColumns(WhereClauseElementInfo elementInfo, DataRow row);
        protected abstract string GetConditionValue(DataRow row);

        /// <summary>
        /// Element gets the element text, which SetConditionColumn reads. Order matters: Column1
        /// gets the element text first, and ProcessDataRowColumns may then overwrite it with the
        /// matched value.
        /// </summary>
        internal void ProcessDataRow(WhereClauseElementInfo elementInfo, DataRow row)
        {
            row["Element"] = RulesHelper.WhereClauseElementsList.GetWhereClauseElementText((int)elementInfo.ElementType);
            row["Column1"] = RulesHelper.WhereClauseElementsList.GetWhereClauseElementText((int)elementInfo.ElementType);
            row["Condition"] = elementInfo.Condition;
            ProcessDataRowColumns(elementInfo, row);
        }

        /// <summary>
        /// Rows with an empty Element or Column1 get an empty Condition. A numeric Element is cast
        /// directly, so "3" becomes (WhereClauseElementsType)3, and a text Element is looked up by
        /// its text.
        /// </summary>
        internal static void SetConditionColumn(DataTable table)
        {
            WhereClauseElementsType elementType = default(WhereClauseElementsType);
            string elementValue = string.Empty;
            string columnValue = string.Empty;
            WhereClauseGridRowManager gridRowManager;
            foreach (DataRow row in table.Rows)
            {
                elementValue = Convert.ToString(row["Element"]);

                columnValue = Convert.ToString(row["Column1"]);
                if (string.IsNullOrEmpty(elementValue) || string.IsNullOrEmpty(columnValue))
                {
                    row["Condition"] = string.Empty;
                    continue;
                }

                //If value is an integer, then it is saved value. 
                //This can be empty if element is not available either in sample or database
                if (Information.IsNumeric(elementValue))
                {
                    elementType = (WhereClauseElementsType)Convert.ToInt32(elementValue);
                }
                else
                {
                    //This is used when text is saved
                    elementType = RulesHelper.WhereClauseElementsList.GetWhereClauseElementType(elementValue);
                }
                // A new manager is created for every row, so each constructor rebuilds its value
                // list from the DbDatabase tables.
                gridRowManager = WhereClauseGridRowManagerFactory.CreateInstance(elementType);
                row["Condition"] = gridRowManager.GetConditionValue(row);
            }
        }

        /// <summary>
        /// Callers may set a different Style after this call.
        /// </summary>
        protected void SetDropDownStyle(UltraGridCell gridCell)
        {
            gridCell.Style = ColumnStyle.DropDownList;
            gridCell.Activation = Activation.AllowEdit;            
        }

        protected void DisableColumn(UltraGridCell gridCell)
        {
            gridCell.Activation = Activation.Disabled;
            gridCell.Style = ColumnStyle.Default;
        }

        /// <summary>
        /// Adds plain string items in list order, without sorting and without removing duplicates.
        /// </summary>
        protected ValueList CreateValueListFrmCollection(List<string> listCollection)
        {
            ValueList valueListObj = new ValueList();
            foreach (string value in listCollection)
            {
                valueListObj.ValueListItems.Add((value));
            }
            return valueListObj;
        }

        /// <summary>
        /// Appends one blank item after the table items, so an empty choice is available.
        /// </summary>
        protected ValueList CreateValueListFrmTable(DataTable table, string valueColumnName, string tagColumnName, bool addBlankValueAlso)
        {
            ValueList valueListObj = CreateValueListFrmTable(table, valueColumnName, tagColumnName);

            if (addBlankValueAlso)
            {
                ValueListItem item = new ValueListItem();
                item.DisplayText = string.Empty;
                item.DataValue = string.Empty;
                valueListObj.ValueListItems.Add(item);
            }
            return valueListObj;
        }

        /// <summary>
        /// Both the display text and the data value come from valueColumnName, so the selected
        /// value is the display text; the list sorts ascending.
        /// </summary>
        protected ValueList CreateValueListFrmTable(DataTable table, string valueColumnName, string tagColumnName)
        {
            ValueList valueListObj = new ValueList();
            ValueListItem item;
            foreach (DataRow row in table.Rows)
            {
                item = new ValueListItem();
                item.DisplayText = Convert.ToString( row[valueColumnName]);

                item.DataValue = Convert.ToString(row[valueColumnName]);
                valueListObj.ValueListItems.Add(item);
            }

            valueListObj.SortStyle = ValueListSortStyle.Ascending;
            return valueListObj;
        }
    }

    /// <summary>
    /// Unit rows: Column1 shows Unit_Name, and the condition is the Unit_GId found by looking up
    /// that name.
    /// </summary>
    internal class UnitGridRowManager : WhereClauseGridRowManager
    {
        private ValueList ValueListObj;

        protected override void ProcessDataRowColumns(DevInfo.Lib.DI_LibProfiles.BAL.WhereClauseElementInfo elementInfo, DataRow row)
        {
            // When no unit has the saved GId, the columns keep what ProcessDataRow wrote.
            DataRow[] unitRow = DbDatabase.UnitTable.Select("Unit_GId='" + DICommon.RemoveQuotes(elementInfo.Condition) + "'");
            if (unitRow.Length > 0)
            {
                row[WhereClauseGridColumnsName.COLUMN1] = Convert.ToString(unitRow[0]["Unit_Name"]);
                row[WhereClauseGridColumnsName.COLUMN2] = string.Empty;
                row[WhereClauseGridColumnsName.COLUMN3] = string.Empty;
            }
        }

        protected override string GetConditionValue(DataRow row)
        {
            string whereCondition = string.Empty;
            string column1Value = string.Empty;

            column1Value = Convert.ToString(row[WhereClauseGridColumnsName.COLUMN1]);
            if (!string.IsNullOrEmpty(column1Value))
            {
                // Takes the first unit with this name; an unknown name gives an empty condition.
                DataRow[] unitRow = DbDatabase.UnitTable.Select("Unit_Name='" + DICommon.RemoveQuotes(column1Value) + "'");
                if (unitRow.Length > 0)
                {
                    whereCondition = Convert.ToString(unitRow[0]["Unit_GId"]);
                }
            }
            return whereCondition;
        }

        internal UnitGridRowManager()
            : base()
        {
            this.ValueListObj = CreateValueListFrmTable(DbDatabase.UnitTable, "Unit_Name", "Unit_GId");
        }

        internal override void FormatColumn1(UltraGridCell gridCell)
        {
            gridCell.ValueList = this.ValueListObj;
            SetDropDownStyle(gridCell);
            gridCell.Style = ColumnStyle.DropDownList;
        }
    }

    /// <summary>
    /// SRC part 2 rows: the condition is the Column1 text itself. Saved values are added to the
    /// shared DbDatabase.SRCPart2List, so drop-downs built by managers created later also offer
    /// them.
    /// </summary>
    internal class SRCPart2GridRowManager : WhereClauseGridRowManager
    {
        private ValueList ValueListObj;

        protected override void ProcessDataRowColumns(DevInfo.Lib.DI_LibProfiles.BAL.WhereClauseElementInfo elementInfo, DataRow row)
        {
            // The check stops the same value from being added twice.
            if (!DbDatabase.SRCPart2List.Contains(elementInfo.Condition))
            {
                DbDatabase.SRCPart2List.Add(elementInfo.Condition);
            }
            row[WhereClauseGridColumnsName.COLUMN1] = elementInfo.Condition;
            row[WhereClauseGridColumnsName.COLUMN2] = string.Empty;
            row[WhereClauseGridColumnsName.COLUMN3] = string.Empty;
        }

        protected override string GetConditionValue(DataRow row)
        {
            string whereCondition = string.Empty;
            string column1Value = string.Empty;

            column1Value = Convert.ToString(row[WhereClauseGridColumnsName.COLUMN1]);
            if (!string.IsNullOrEmpty(column1Value))
            {
                whereCondition = column1Value;
            }
            return whereCondition;
        }

        internal SRCPart2GridRowManager()
            : base()
        {
            // Takes the values in the list at construction time; values added afterwards do not
            // appear in this drop-down.
            this.ValueListObj = CreateValueListFrmCollection(DbDatabase.SRCPart2List);
        }

        internal override void FormatColumn1(UltraGridCell gridCell)
        {
            gridCell.ValueList = this.ValueListObj;
            SetDropDownStyle(gridCell);
        }
    }

    /// <summary>
    /// For Elements Without ValueList and Grid Drop Down
    /// </summary>
    internal class DefaultGridRowManager : WhereClauseGridRowManager
    {
        /// <summary>
        /// Leaves the row as ProcessDataRow filled it; the condition is always empty and all three
        /// columns stay disabled.
        /// </summary>
        protected override void ProcessDataRowColumns(DevInfo.Lib.DI_LibProfiles.BAL.WhereClauseElementInfo elementInfo, DataRow row)
        {
        }

        protected override string GetConditionValue(DataRow row)
        {
            return string.Empty;
        }

        internal DefaultGridRowManager()
            : base()
        {

        }

        internal override void FormatColumn1(UltraGridCell gridCell)
        {
            DisableColumn(gridCell);
        }

        internal override void FormatColumn2(UltraGridCell gridCell)
        {
            DisableColumn(gridCell);
        }

        internal override void FormatColumn3(UltraGridCell gridCell)
        {
            DisableColumn(gridCell);
        }
    }

    /// <summary>
    /// Column names of the table built by GetWhereClauseTable.
    /// </summary>
    internal static class WhereClauseGridColumnsName
    {
        internal const string ELEMENT_COLUMN = "Element";
        internal const string CONDITION_COLUMN = "Condition";
        internal const string COLUMN1 = "Column1";
        internal const string COLUMN2 = "Column2";
        internal const string COLUMN3 = "Column3";
    }
}
