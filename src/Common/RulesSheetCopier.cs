/*
 * Makes sure an Excel workbook has a "Rules" worksheet, and copies rows from one workbook's Rules
 * sheet into another's through Excel automation. Both public methods switch to the invariant
 * culture and open the workbook through GetWorkbook, which fills the shared Utility.ExcelClass and
 * Utility.ExcelApp. In finally they dispose that shared Excel instance and restore the culture, so
 * each call runs its own Excel session. Errors are rethrown, and callers turn them into messages.
 */
using System;
using System.Data;
using DevInfo.Lib.DI_LibBAL.Utility;
using DevInfo.Lib.DI_LibDAL.Connection;
using DevInfo.Lib.DI_LibDAL.Queries;
using DevInfo.Lib.DI_LibExcel;

namespace di_Profile_Admin.Common
{
    public class RulesSheetCopier
    {
        /// <summary>
        /// Adds a "Rules" sheet only if none exists, then saves. The file is saved even when
        /// nothing was added. Errors go on to the caller.
        /// </summary>
        public void CreateRulesSheet(string fileNameWPath)
        {
            // The culture is switched for the Excel calls below and restored in finally on both
            // success and failure.
            DICulture dICulture = new DICulture();

            #region COM Object Variable Declaration

            Excel.Workbook xlWorkBook = null;

            #endregion


            try
            {
                #region Set Culture

                dICulture.SetInvariantCulture();

                #endregion

                // defining specific variables
                Excel.Worksheet xlRulesWorkSheet;

                xlWorkBook = GetWorkbook(fileNameWPath);
                if (RulesWorksheetExists(xlWorkBook) == false)
                {
                    // Type.Missing for every argument leaves the position of the new sheet to
                    // Excel's defaults; only the name is set.
                    xlRulesWorkSheet = (Excel.Worksheet)xlWorkBook.Sheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                    xlRulesWorkSheet.Name = "Rules";
                }
                xlWorkBook.Save();
                CloseWorkbook(xlWorkBook);
            }
            catch (Exception)
            {
                #region Handle Exception

                throw;

                #endregion
            }
            finally
            {
                #region Restore Culture

                // Closes and clears the shared Excel objects, so the next GetWorkbook call starts
                // a new instance.
                Utility.DisposeExcelApp();
                dICulture.RestoreOriginalCulture();

                #endregion
            }
        }

        public void CopyRulesSheet(string sourceFilePath, string targetFilePath)
        {
            DICulture dICulture = new DICulture();

            #region COM Object Variable Declaration

            Excel.Worksheet xlWorkSheet = null;
            Excel.Workbook xlWorkBook = null;

            #endregion

            DataTable ruleTable = new DataTable();
            // The 1-based Excel row being written.
            int currentRow = 1;

            try
            {
                #region Set Culture

                dICulture.SetInvariantCulture();

                #endregion

                #region collect Rules data from source workbook

                // The source rules are read with the DIExcel control, which is closed before the
                // target workbook is opened.
                DevInfo.UC.DI_UCExcelControl.DIExcel frmDIExcel = new DevInfo.UC.DI_UCExcelControl.DIExcel(sourceFilePath);
                ruleTable = frmDIExcel.GetDataTableFromSheet("Rules");
                frmDIExcel.Close();
                #endregion

                #region Insert Collected data into Target Work book  Rule sheet

                // When the source table has no rows, the target workbook is neither opened nor
                // saved.
                if (ruleTable.Rows.Count > 0)
                {

                    #region COM Object Initialization

                    xlWorkBook = GetWorkbook(targetFilePath);
                    // Turns off Excel prompts for the saves and the close that follow.
                    Utility.ExcelApp.DisplayAlerts = false;
                    #endregion

                    // Without a Rules sheet in the target nothing is written, but the workbook is
                    // still saved and closed.
                    if ((RulesWorksheetExists(xlWorkBook) == true))
                    {
                        xlWorkSheet = (Excel.Worksheet)xlWorkBook.Worksheets["Rules"];
                        // Old rows are cleared and saved before any new cell is written.
                        xlWorkSheet.Rows.Clear();
                        xlWorkBook.Save();

                        // The marker "StartOfMapping" goes in A1 once, and table row r goes to
                        // Excel row r + 2, column c to column c + 1. For example, 2 rows of 3
                        // columns give A1 = marker, A2:C2 = row 0 and A3:C3 = row 1.
                        for (int r = 0; r <= ruleTable.Rows.Count - 1; r++)
                        {
                            for (int c = 0; c <= ruleTable.Columns.Count - 1; c++)
                            {
                                #region Start Of Mapping

                                if (r == 0 && c == 0)
                                {
                                    xlWorkSheet.Cells[currentRow, 1] = "StartOfMapping";
                                    currentRow = currentRow + 1;
                                }

                                #endregion

                                // Every value is written as text, and Convert.ToString turns
                                // DBNull into an empty string.
                                xlWorkSheet.Cells[(currentRow), (c + 1)] = System.Convert.ToString(ruleTable.Rows[r][ruleTable.Columns[c]]);
                            }
                            currentRow = currentRow + 1;
                        }

                    } //if ((RulesWorksheetExists(xlWorkBook) == true))


                    xlWorkBook.Save();
                    CloseWorkbook(xlWorkBook);
                }
                #endregion
            }
            catch (Exception)
            {
                // The caller tells the user that the file is in use.
                throw;
            }
            finally
            {
                #region Restore Culture

                Utility.DisposeExcelApp();
                dICulture.RestoreOriginalCulture();

                #endregion
            }
        }

        /// <summary>
        /// Closes with SaveChanges set to true; a null workbook is ignored.
        /// </summary>
        private void CloseWorkbook( Excel.Workbook xlWorkBook)
        {
            if (xlWorkBook != null)
            {
                xlWorkBook.Close(true, Type.Missing, Type.Missing);
            }
        }

        /// <summary>
        /// Creates the shared clsExcel and its application only when they are missing. If the first
        /// Open throws, ExcelApp is fetched again from ExcelClass and Open is tried once more; a
        /// second failure goes to the caller.
        /// </summary>
        private Excel.Workbook GetWorkbook( string filePath)
        {
            if (Utility.ExcelClass == null)
                Utility.ExcelClass = clsExcel.GetInstance();
            object oMissing = Type.Missing;
            Excel.Workbook xlWorkBook = null;
            if (Utility.ExcelApp == null)
                Utility.ExcelApp = Utility.ExcelClass.ExcelApp;

            try
            {
                xlWorkBook = Utility.ExcelApp.Workbooks.Open(filePath, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing);
            }
            catch (Exception)
            {
                Utility.ExcelApp = Utility.ExcelClass.ExcelApp;
                xlWorkBook = Utility.ExcelApp.Workbooks.Open(filePath, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing);
            }

            return xlWorkBook;
        }

        /// <summary>
        /// Returns true only when the lookup by name returns a sheet; a null result or any
        /// exception from the lookup counts as absent.
        /// </summary>
        private bool RulesWorksheetExists(Excel.Workbook xlWorkBook)
        {
            bool success = false;
            try
            {
                if ((Excel.Worksheet)xlWorkBook.Worksheets["Rules"] != null)
                {
                    success = true;
                }
                else
                {
                    success = false;
                }
            }
            catch (Exception)
            {
                success = false;
            }
            return success;
        }
    }
}
