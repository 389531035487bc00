/*
 * Converts time-period condition strings to three grid columns and back, and picks each column's
 * editor from the kind named in Column1. ProcessDataRowColumns reads a prefix (TR_, TPAE_, TPH_,
 * MRT, TPA, $ or the position of a '*') into a kind name plus arguments. GetConditionValue
 * rebuilds the string from those columns. The FormatColumn methods switch on the same kind names,
 * so these must match the text in TPValueList. Database time periods feed the argument drop-downs.
 */
using System;
using System.Linq;
using System.Data;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using DevInfo.Lib.DI_LibBAL.Utility;
using DevInfo.Lib.DI_LibProfiles.BAL;

namespace di_Profile_Admin.WhereClauseGrid
{
    class TPGridRowManager : WhereClauseGridRowManager
    {
        /// <summary>
        /// Drop-down of database time periods, used for the Hardcoded, All Except and Range
        /// arguments.
        /// </summary>
        private ValueList ValueListObj;
		/// <summary>
		/// Fixed list of kind names offered in Column1.
		/// </summary>
		private ValueList TPValueList;

		/// <summary>
		/// Fills timeperiod value list.
		/// </summary>
		private void FillTPValueList()
		{
			this.TPValueList = new ValueList();

			this.TPValueList.ValueListItems.Add("All", "All");
			this.TPValueList.ValueListItems.Add("All Except", "All Except");
			this.TPValueList.ValueListItems.Add("Hardcoded", "Hardcoded");
			this.TPValueList.ValueListItems.Add("Range", "Range");
			this.TPValueList.ValueListItems.Add("Most Recent", "Most Recent");
			this.TPValueList.ValueListItems.Add("Dynamic", "Dynamic");
			this.TPValueList.ValueListItems.Add("Fixed address", "Fixed address");

			this.TPValueList.SortStyle = ValueListSortStyle.Ascending;
		}

		internal TPGridRowManager()
		{
			FillTPValueList();

            ValueListObj = CreateValueListFrmCollection(Common.Utility.DbDatabase.Timeperiods);
		}

		/// <summary>
		/// Processes data row columns.
		/// Splits string into display format.
		/// </summary>
		/// <param name="elementInfo"></param>
		/// <param name="row"></param>
        protected override void ProcessDataRowColumns(WhereClauseElementInfo elementInfo, DataRow row)
		{
            string argument = string.Empty;
            int index = -1;

			// Clearing the columns first means a condition that matches no branch shows as an
			// empty row.
			row["Column1"] = string.Empty;
			row["Column2"] = string.Empty;
			row["Column3"] = string.Empty;

            {
    			//check if time range field
				if (elementInfo.Condition.StartsWith("TR"))
                {
					// For "TR_2000-2005" the underscore is at index 2, so the argument is
					// "2000-2005". The range is shown only if SplitString returns exactly two
					// parts; otherwise the row stays blank.
					index = elementInfo.Condition.IndexOf("_");
					argument = elementInfo.Condition.Substring(index + 1);
					string[] arrRange = DICommon.SplitString(argument, "-");
                    if (arrRange != null && arrRange.Length == 2)
					{
						row["Column1"] = "Range";
						row["Column2"] = arrRange[0];
						row["Column3"] = arrRange[1];
					}
				}
				//check if time period all except field
				else if (elementInfo.Condition.StartsWith("TPAE"))
				{
					// TPAE is tested by prefix while TPA below needs an exact match, so an All
					// Except condition is never read as All.
					index = elementInfo.Condition.IndexOf("_");
					argument = elementInfo.Condition.Substring(index + 1);
					row["Column1"] = "All Except";
					row["Column2"] = argument;
				}
				//check if time period hard coded field
                else if (elementInfo.Condition.StartsWith("TPH"))
				{
					index = elementInfo.Condition.IndexOf("_");
					argument = elementInfo.Condition.Substring(index + 1);
					row["Column1"] = "Hardcoded";
					row["Column2"] = argument;
				}
                //check if most recent time period field
                else if (elementInfo.Condition.StartsWith("MRT"))
                {
                    index = elementInfo.Condition.IndexOf("_");
                    // A bare "MRT" (written with no argument) has no underscore and no argument.
                    argument = index < 0 ? string.Empty : elementInfo.Condition.Substring(index + 1);
                    row["Column1"] = "Most Recent";
                    row["Column2"] = argument;
                }
				//check if time period all field
				else if (elementInfo.Condition == "TPA")
				{
					// Only the exact string TPA counts as All.
					row["Column1"] = "All";
				}
                //check if time period fixed address field
                else if (elementInfo.Condition.StartsWith("$"))
                {
                    row["Column1"] = "Fixed address";
                    // The leading $ is dropped, so "$B4" is shown as "B4".
                    row["Column2"] = elementInfo.Condition.Substring(1);
                }
                else
                {
                    // The position of '*' sets the orientation. "AB*" (index 2) is Column and
                    // "ABC*" (index 3) is Row. A '*' at index 0, or no '*' at all, leaves the row
                    // blank.
                    index = elementInfo.Condition.IndexOf("*");
                    if (index == 1 || index == 2)
                    {
                        row["Column1"] = "Dynamic";
                        row["Column2"] = "Column";
                        row["Column3"] = elementInfo.Condition;
                    }
                    else if (index > 2)
                    {
                        row["Column1"] = "Dynamic";
                        row["Column2"] = "Row";
                        row["Column3"] = elementInfo.Condition;
                    }

                }
		    }
		}

        /// <summary>
        /// Each kind needs its arguments filled, otherwise an empty string is returned; an unknown
        /// kind also returns empty. Most Recent is the exception: it gives a bare MRT when Column2
        /// is empty.
        /// </summary>
        protected override string GetConditionValue(DataRow row)
		{
			string retString = string.Empty;
			string column1 = string.Empty;
			string column2 = string.Empty;
			string column3 = string.Empty;
			
			column1 = Convert.ToString(row["Column1"]);
			column2 = Convert.ToString(row["Column2"]);
			column3 = Convert.ToString(row["Column3"]);

			switch (column1)
			{
				case "Range":
					if (!string.IsNullOrEmpty(column2) && !string.IsNullOrEmpty(column3))
					{
						// Column2 "2000" and Column3 "2005" give "TR_2000-2005", which
						// ProcessDataRowColumns can split back.
						retString = @"TR_" + column2 + @"-" + column3;
					}
					break;
				case "Hardcoded":
					if (!string.IsNullOrEmpty(column2))
					{
						retString = @"TPH_" + column2;
					}
					break;
				case "Most Recent":
					retString = "MRT";
                    if (!string.IsNullOrEmpty(column2))
                    {
                        retString = @"MRT_" + column2;
                    }
					break;
				case "All":
					retString = @"TPA";
					break;
				case "All Except":
					if (!string.IsNullOrEmpty(column2))
					{
						retString = @"TPAE_" + column2;
					}
					break;
				case "Dynamic":
                    {
						//in case of dynamic value first check in second column whether it is
						//row type or column type and then get the value from third column
                        if (!string.IsNullOrEmpty(column3))
                        {
    						switch (column2)
    						{
                                case "Row":
                                    // Building the dynamic value is left to RulesHelper. A Column2
                                    // other than Row or Column leaves the result empty.
                                    retString = RulesHelper.GetDynamicRowValue(column3);
    								break;
                                case "Column":
                                    retString = RulesHelper.GetDynamicColumnValue(column3);
    								break;
    						}
                        }
					}
					break;
                case "Fixed address":
                    if (!string.IsNullOrEmpty(column2))
                    {
                        // Every '*' and '$' is removed before a single $ is prepended, so "$B$4"
                        // becomes "$B4".
                        retString = @"$" + column2.Replace(@"*", @"").Replace(@"$", @"");
                    }
					break;
			}

			return retString;
		}

		internal override void FormatColumn1(UltraGridCell gridCell)
		{
			//gets the particular grid cell and replaces it's editor with a combo type cell editor
			//which contains the members in the dropdown list
			gridCell.ValueList = TPValueList;
			this.SetDropDownStyle(gridCell);
			gridCell.Style = ColumnStyle.DropDownList;
		}

		internal override void FormatColumn2(UltraGridCell gridCell)
		{
			// The editor depends on the kind chosen in the same row, so Column1 must be set before
			// this cell is formatted.
			string firstColText = gridCell.Row.Cells["Column1"].Text;
			switch (firstColText)
			{
				// The empty Hardcoded case falls through to All Except, so both use the
				// time-period list.
				case "Hardcoded":
				
				case "All Except":
					gridCell.ValueList = ValueListObj;
					this.SetDropDownStyle(gridCell);
					break;
				case "Range":
					gridCell.ValueList = ValueListObj;
					this.SetDropDownStyle(gridCell);
					break;
                case "Fixed address":
                    // A free-text cell with no list, because this kind's argument is typed in.
                    gridCell.Style = ColumnStyle.Edit;
                    gridCell.ValueList = null;

                    gridCell.Activation = Activation.AllowEdit;
                    break;
				case "Dynamic":
                    // A new two-item list is built on every call.
                    ValueList valueList = new ValueList();
                    valueList.ValueListItems.Add("Row", "Row");
                    valueList.ValueListItems.Add("Column", "Column");

                    gridCell.ValueList = valueList;
					this.SetDropDownStyle(gridCell);
					gridCell.Style = ColumnStyle.DropDownList;
					break;
                case "Most Recent":
                    gridCell.Style = ColumnStyle.Edit;
                    gridCell.ValueList = null;

                    gridCell.Activation = Activation.AllowEdit;
                    break;
                // All, blank or unknown kinds take no argument in this column, so the cell is
                // disabled.
                default:
                    this.DisableColumn(gridCell);
                    break;
			}
		}

		/// <summary>
		/// Only Range and Dynamic use Column3. For Dynamic, Column2 must hold Row or Column before
		/// the cell opens, as an edit cell with a cell-reference button; both choices set the same
		/// editor.
		/// </summary>
		internal override void FormatColumn3(UltraGridCell gridCell)
		{
			string firstColText = gridCell.Row.Cells["Column1"].Text;
            string secondColText = gridCell.Row.Cells["Column2"].Text;

			switch (firstColText)
			{
				case "Range":
					gridCell.ValueList = ValueListObj;
					this.SetDropDownStyle(gridCell);
					break;
				case "Dynamic":
                    switch (secondColText)
					{
                        case "Row":
                            gridCell.ValueList = null;

                            gridCell.Activation = Activation.AllowEdit;
                            gridCell.ButtonAppearance.Image = di_Profile_Admin.Properties.Resources.cellReference;
                            gridCell.Style = ColumnStyle.EditButton;
                            break;
                        case "Column":
                            gridCell.ValueList = null;

                            gridCell.Activation = Activation.AllowEdit;
                            gridCell.ButtonAppearance.Image = di_Profile_Admin.Properties.Resources.cellReference;
                            gridCell.Style = ColumnStyle.EditButton;
                            break;
						default :
                            this.DisableColumn(gridCell);
							break;
                    }
					break;
				default:
					this.DisableColumn(gridCell);
					break;
			}
		}
    }
}
