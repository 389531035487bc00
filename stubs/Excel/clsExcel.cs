// Stand-in for the maker's Excel library (DI_LibExcel.clsExcel): holds one Excel host stand-in.
namespace DevInfo.Lib.DI_LibExcel
{
    public class clsExcel
    {
        private static clsExcel Instance;
        private Excel.Application _ExcelApp = new Excel.Application();

        private clsExcel()
        {
        }

        /// <summary>
        /// The shared instance; a new one after Close.
        /// </summary>
        public static clsExcel GetInstance()
        {
            if (Instance == null)
            {
                Instance = new clsExcel();
            }
            return Instance;
        }

        public Excel.Application ExcelApp
        {
            get { return _ExcelApp; }
        }

        /// <summary>
        /// Closes the workbooks still open, without saving.
        /// </summary>
        public void CloseWorkbook()
        {
            _ExcelApp.Workbooks.CloseAll();
        }

        public void Close()
        {
            CloseWorkbook();
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
