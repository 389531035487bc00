/*
 * Shared static state and helpers for the profile wizard: paths, the source file map, the Jet
 * database objects and the shared Excel instance. Forms and other classes read and write these
 * fields directly, so order matters. Program sets the paths before the main form runs, and
 * SetDatabaseObjects must run after DBFileNameWPath is set. ClearDatabaseObjects resets the
 * wizard's progress flags together with the connection. The class also checks template workbooks,
 * copies files to the temp folder and writes rules back to the source workbook.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using di_Profile_Admin.Forms;
using DevInfo.Lib.DI_LibBAL.Utility;
using DevInfo.Lib.DI_LibDAL.Connection;
using DevInfo.Lib.DI_LibDAL.Queries;
using DevInfo.Lib.DI_LibProfiles.BAL;
using DevInfo.UC.DI_UCMessageBoxControl;
using SpreadsheetGear;
using System.IO;
using DevInfo.Lib.DI_LibExcel;

namespace di_Profile_Admin.Common
{
    static class Utility
    {
        internal const string ApplicationName = "di Profiles";
        internal const string TempFolder = "Temp";
        internal const string DA_APP_PREF_FILE = "pref.xml";
        internal static frmMain mdi;
        internal static string TempProfileExcelFile = "Temp_ProfileExcelFile.xls";
        /// <summary>
        /// This is only the default; Program.SetApplicationPath may replace it with a subfolder
        /// named after ApplicationName.
        /// </summary>
        internal static string Applicationpath = Application.StartupPath;
        internal static string PrefFilePath = string.Empty;
        internal static ProgressStatus goStatusBar = new ProgressStatus();
        internal static string SourceFileName = string.Empty;
        internal static string SourcePath = string.Empty;
        /// <summary>
        /// UpdateTemplatefile uses only the first entry: the value is the workbook copied from and
        /// the key is the workbook written to.
        /// </summary>
        internal static Dictionary<string, string> SourceFiles = new Dictionary<string, string>();
        /// <summary>
        /// Maps the display text of each address type to its enum value, filled once by the static
        /// constructor.
        /// </summary>
        internal static Dictionary<string, CellAddressType> AddressTypes = new Dictionary<string, CellAddressType>();
        internal static bool IsSourceFileChanged = false;
        internal static diProfileTemplateFile ProfileTemplateFile;
        internal static string DBFileNameWPath = string.Empty;
        internal static bool IsDatabaseFileChanged = false;
        internal static bool IsAreaStepLoaded = false;
        internal static DIConnection DBConnection = null;
        internal static DIQueries DBQueries = null;
        internal static DBDatabase DbDatabase = null;
        public static string OutputFolderPath = string.Empty;
        public static bool IsProcessCompleted = false;
        internal static bool GeneratePDF = false;
        internal static string SelectedAreasID = string.Empty;
        internal static string DefaultLanguageFilePath = string.Empty;
        internal static string TempFolderPath = string.Empty;
        internal static string GraphicsFolderPath = string.Empty;
        /// <summary>
        /// Shared with RulesSheetCopier. It is set on first use by GetWorkbook and cleared by
        /// DisposeExcelApp.
        /// </summary>
        internal static Excel.Application ExcelApp = null;
        internal static clsExcel ExcelClass = null;

        static Utility()
        {
            AddressTypes.Add("Fixed address", CellAddressType.FixedAddress);
            AddressTypes.Add("Dynamic cells vertically", CellAddressType.DynamicVertically);
            AddressTypes.Add("Dynamic cells horizontically", CellAddressType.DynamicHorizontially);
        }

        /// <summary>
        /// Connects to DBFileNameWPath as a Jet database with empty server, user and password
        /// arguments. The queries object and DBDatabase are built on this connection, so it must be
        /// created first.
        /// </summary>
        internal static void SetDatabaseObjects()
        {
            DBConnection = new DIConnection(DIServerType.Jet, string.Empty, string.Empty, DBFileNameWPath, string.Empty, string.Empty);
            DBQueries = DataExchange.GetDBQueries(DBConnection);
            DbDatabase = new DBDatabase(DBConnection, DBQueries);
        }

        /// <summary>
        /// Returns false only when the user declines the confirmation. Otherwise it clears the
        /// database objects, ends the current thread's message loop and returns true.
        /// </summary>
        internal static bool CloseApplication(bool displayConfirmExitBox)
        {
            bool canClose = true;
            bool closeApp = true;

            if (displayConfirmExitBox)
            {
                if (LanguageStrings.ShowMessageBox(LanguageStrings.ConfirmToExit, true) != DialogResult.OK)
                {
                    canClose = false;
                    closeApp = false;
                }
            }

            if (closeApp)
            {
                ClearDatabaseObjects();

                Application.ExitThread();
            }

            return canClose;
        }

        /// <summary>
        /// The template's rules sheet is updated first, then the first SourceFiles entry gets its
        /// Rules sheet copied. A copy failure shows FileInUse and leaves the application open. A
        /// failure in UpdateRulesSheet shows the full exception. The cursor is restored in finally
        /// in every case.
        /// </summary>
        internal static void UpdateTemplatefile(bool closeApplication)
        {
            //Update the rules sheet
            try
            {
                mdi.Cursor = Cursors.WaitCursor;

                ProfileTemplateFile.UpdateRulesSheet();

                try
                {
                    mdi.Cursor = Cursors.WaitCursor;

                    foreach (string key in SourceFiles.Keys)
                    {
                        new RulesSheetCopier().CopyRulesSheet(SourceFiles[key], key);
                        // The break limits the copy to the first entry enumerated.
                        break;
                    }

                    // Passing false skips the exit confirmation.
                    if (closeApplication) { CloseApplication(false); }
                }
                catch (Exception)
                {
                    mdi.Cursor = Cursors.Default;
                    LanguageStrings.ShowMessageBox(LanguageStrings.FileInUse, false);
                }
            }
            catch (Exception ex)
            {
                LanguageStrings.ShowErrorMessageBox(ex);
            }
            finally
            {
                mdi.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// A workbook is valid when DIExcel opens it and finds a "Layout" sheet. A valid workbook
        /// then gets a Rules sheet added and is saved, and a failure at that step also makes it
        /// invalid.
        /// </summary>
        internal static bool IsValidWorkBook(string excelFileName)
        {
            bool isValidWorkbook = false;

            DevInfo.UC.DI_UCExcelControl.DIExcel frmDIExcel = null;
            try
            {
                frmDIExcel = new DevInfo.UC.DI_UCExcelControl.DIExcel(excelFileName);
                if (frmDIExcel.GetSheetIndex("Layout") >= 0)
                {
                    isValidWorkbook = true;
                }
            }
            catch (Exception)
            {
                isValidWorkbook = false;
            }
            finally
            {
                // The DIExcel control is closed before CreateRulesSheet opens the same file
                // through Excel.
                if (frmDIExcel != null)
                {
                    frmDIExcel.Close();
                }
            }

            try
            {
                if (isValidWorkbook)
                {
                    new RulesSheetCopier().CreateRulesSheet(excelFileName);
                }
            }
            catch (Exception)
            {
                isValidWorkbook = false;
            }

            return isValidWorkbook;
        }

        internal static IWorksheet GetLayoutSheet(IWorkbook activeWorkbook)
        {
            IWorksheet layoutSheet = null;
            // A missing "Layout" sheet, or any lookup error, returns null.

            try
            {
                if (activeWorkbook != null)
                {
                    layoutSheet = activeWorkbook.Worksheets["Layout"];
                }
            }
            catch (Exception)
            {
                layoutSheet = null;
            }

            return layoutSheet;
        }

        /// <summary>
        /// Copies the file into TempFolderPath under the same file name, first deleting an earlier
        /// copy of that name. For example, Book.xls becomes TempFolderPath plus Book.xls. Any error
        /// is rethrown as an ApplicationException carrying the original exception text.
        /// </summary>
        internal static string CopyToTemp(string actualFileNameWPath)
        {
            string tempFile = string.Empty;
            try
            {
                tempFile = Path.GetFileName(actualFileNameWPath);
                tempFile = Path.Combine(TempFolderPath, tempFile);
                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }
                File.Copy(actualFileNameWPath, tempFile);
            }
            catch (Exception ex)
            {
                tempFile = string.Empty;
                throw new ApplicationException(ex.ToString());
            }
            return tempFile;
        }

        internal static void DisposeDBConnection()
        {
            if (DBConnection != null)
            {
                DBConnection.Dispose();
            }
        }

        /// <summary>
        /// Sets IsDatabaseFileChanged to true and resets the area step and completion flags, so the
        /// wizard steps see a fresh state. DBConnection is disposed but the field keeps its
        /// reference.
        /// </summary>
        internal static void ClearDatabaseObjects()
        {
            DBFileNameWPath = string.Empty;
            DisposeDBConnection();
            IsDatabaseFileChanged = true;
            IsProcessCompleted = false;
            SelectedAreasID = string.Empty;
            IsAreaStepLoaded = false;
        }

        /// <summary>
        /// Closes the workbook and Excel through clsExcel, drops both references and forces a
        /// collection so the wrappers can be finalized. Every error is swallowed, including the one
        /// raised when ExcelClass is already null.
        /// </summary>
        internal static void DisposeExcelApp()
        {
            try
            {
                ExcelClass.CloseWorkbook();
                ExcelClass.Close();
                ExcelClass = null;
                ExcelApp = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Calls ReleaseComObject repeatedly while the returned count is not negative, and swallows
        /// any exception.
        /// </summary>
        internal static void ReleaseComObject(object Reference)
        {
            try
            {
                while (System.Runtime.InteropServices.Marshal.ReleaseComObject(Reference) >= 0 ) ;
            }
            catch
            {
            }
            finally
            {
                Reference = null;
            }
        }
    }
}
