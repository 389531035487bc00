// Stand-in for the maker's user-control library (UC.Common): settings shared by the controls.
using System.Drawing;

namespace DevInfo.UC.Common
{
    public static class CommonUtility
    {
        /// <summary>
        /// The application's colour, read from pref.xml at startup.
        /// </summary>
        public static Color GlobalColor { get; set; } = Color.FromArgb(36, 62, 148);
    }
}
