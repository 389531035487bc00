// Stand-in for the maker's general library (DI_LibBAL.Utility.DICommon): shared names, folders and
// string helpers.
using System;
using System.IO;

namespace DevInfo.Lib.DI_LibBAL.Utility
{
    public static class DICommon
    {
        public static string ApplicationName = string.Empty;

        /// <summary>
        /// The language file that DILanguage.Open opened last; empty before that.
        /// </summary>
        public static string LangaugeFileNameWithPath = string.Empty;

        /// <summary>
        /// Splits on the whole delimiter text, e.g. SplitString("a~b~c", "~") gives a, b and c.
        /// </summary>
        public static string[] SplitString(string value, string delimiter)
        {
            return Convert.ToString(value).Split(new string[] { delimiter }, StringSplitOptions.None);
        }

        /// <summary>
        /// Drops single quotes, so the text cannot end a quoted filter literal early.
        /// </summary>
        public static string RemoveQuotes(string value)
        {
            return Convert.ToString(value).Replace("'", string.Empty);
        }

        public static class DefaultFolder
        {
            /// <summary>
            /// A writable folder for temporary exchange files, made on first use.
            /// </summary>
            public static string DefaultExchangeTempFolder
            {
                get
                {
                    string folder = Path.Combine(Path.GetTempPath(), "DI_Exchange");
                    Directory.CreateDirectory(folder);
                    return folder;
                }
            }
        }
    }
}
