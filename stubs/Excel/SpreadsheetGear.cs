// Stand-in for the third-party spreadsheet library (SpreadsheetGear): only the types that
// Utility.GetLayoutSheet names.
namespace SpreadsheetGear
{
    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }
    }

    public interface IWorksheets
    {
        IWorksheet this[string name] { get; }
    }

    public interface IWorksheet
    {
        string Name { get; }
    }
}
