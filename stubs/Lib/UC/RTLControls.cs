// Stand-in for the maker's right-to-left aware controls (UC.DI_UCRTLControl): the plain
// Windows Forms controls.
using System.Windows.Forms;

namespace DevInfo.UC.DI_UCRTLControl
{
    public class RTLPanel : Panel
    {
    }

    public class RTLListView : ListView
    {
    }
}
