// Stand-in for the maker's general library (DI_LibBAL.Utility): language file, messages, culture,
// query factory and the application's file locations.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using DevInfo.Lib.DI_LibDAL.Connection;
using DevInfo.Lib.DI_LibDAL.Queries;

namespace DevInfo.Lib.DI_LibBAL.Utility
{
    /// <summary>
    /// The open language file: Item elements with Key and Value attributes, keys matched case-insensitively.
    /// </summary>
    public static class DILanguage
    {
        private static XmlDocument LanguageFile;
        private static Dictionary<string, string> Strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Opens the language file. A file that cannot be read leaves no file open.
        /// </summary>
        public static void Open(string file)
        {
            DICommon.LangaugeFileNameWithPath = file;
            LanguageFile = null;
            Strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                Strings = ReadStrings(doc);
                LanguageFile = doc;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The open language file, or null when none is open.
        /// </summary>
        public static XmlDocument GetLanguageFile()
        {
            return LanguageFile;
        }

        /// <summary>
        /// The Value of the key's Item; "" when the key is not in the file or no file is open.
        /// </summary>
        public static string GetLanguageString(string key)
        {
            string value;
            if (key != null && Strings.TryGetValue(key, out value))
            {
                return value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Key to Value of every Item; the first Item wins when a key repeats.
        /// </summary>
        internal static Dictionary<string, string> ReadStrings(XmlDocument doc)
        {
            Dictionary<string, string> strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (XmlNode item in doc.SelectNodes("//Item"))
            {
                XmlAttribute key = item.Attributes["Key"];
                XmlAttribute value = item.Attributes["Value"];
                if (key != null && value != null && !strings.ContainsKey(key.Value))
                {
                    strings.Add(key.Value, value.Value);
                }
            }
            return strings;
        }
    }

    /// <summary>
    /// Message numbers; the language file holds each text under the key "MSG_" + number.
    /// </summary>
    public enum DIMessage
    {
        SelectArea = 1,
        SelectFile = 2,
        InvalidValue = 3,
        FileInUse = 4,
        ConfirmToExit = 5,
        ProvideDBConnectStr = 6,
        InvalidFileFormat = 7,
        ERR_OPEN = 8
    }

    /// <summary>
    /// Switches the current thread to the invariant culture and back.
    /// </summary>
    public class DICulture
    {
        private CultureInfo OriginalCulture;
        private CultureInfo OriginalUICulture;

        public void SetInvariantCulture()
        {
            this.OriginalCulture = Thread.CurrentThread.CurrentCulture;
            this.OriginalUICulture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
        }

        public void RestoreOriginalCulture()
        {
            if (this.OriginalCulture != null)
            {
                Thread.CurrentThread.CurrentCulture = this.OriginalCulture;
                Thread.CurrentThread.CurrentUICulture = this.OriginalUICulture;
            }
        }
    }

    public interface ILanguage
    {
        void ApplyLanguageSettings();
    }

    /// <summary>
    /// Status bar progress holder; nothing of it is used beyond its creation.
    /// </summary>
    public class ProgressStatus
    {
    }

    public static class DataExchange
    {
        public static DIQueries GetDBQueries(DIConnection connection)
        {
            return new DIQueries();
        }
    }

    /// <summary>
    /// Where an application folder keeps its language and preference files.
    /// </summary>
    public static class SubApplicationInfo
    {
        /// <summary>
        /// folder/Language/English.xml when it exists, else "".
        /// </summary>
        public static string GetLanguageFilePath(string folder)
        {
            string file = Path.Combine(Path.Combine(folder, "Language"), "English.xml");
            return File.Exists(file) ? file : string.Empty;
        }

        /// <summary>
        /// folder/pref.xml when it exists, else "".
        /// </summary>
        public static string GetPrefFilePath(string folder)
        {
            string file = Path.Combine(folder, "pref.xml");
            return File.Exists(file) ? file : string.Empty;
        }
    }
}

namespace DevInfo.Lib.DI_LibBAL.Utility.MRU
{
    /// <summary>
    /// Kinds of recently used files.
    /// </summary>
    public enum MRUKey
    {
        LastFile,
        DevInfoDB
    }
}
