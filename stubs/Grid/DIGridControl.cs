// Stand-in for the maker's grid control (DI_UCGridControl.DIGridControl), a grid with its columns at hand.
using Infragistics.Win.UltraWinGrid;

namespace DevInfo.UC.DI_UCGridControl
{
    /// <summary>
    /// The grid with the band's columns as Columns.
    /// </summary>
    public class DIGridControl : UltraGrid
    {
        /// <summary>
        /// The columns of the grid's band.
        /// </summary>
        public ColumnsCollection Columns
        {
            get { return DisplayLayout.Bands[0].Columns; }
        }

        /// <summary>
        /// Sets the grid up before binding; the defaults need nothing more.
        /// </summary>
        public void SetUltraGrid()
        {
        }
    }
}
