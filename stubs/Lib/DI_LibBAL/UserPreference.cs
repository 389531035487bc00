// Stand-in for the maker's general library (DI_LibBAL.UI.UserPreference): the user's preferences,
// kept in pref.xml in the XmlSerializer format of UserPreference.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using DevInfo.Lib.DI_LibDAL.Queries;

namespace DevInfo.Lib.DI_LibBAL.UI.UserPreference
{
    [Serializable]
    public class UserPreference
    {
        public enum Alignment
        {
            Left,
            Center,
            Right
        }

        public enum ICTypes
        {
            All = 127
        }

        public enum AffectedDataview
        {
            None
        }

        public GraphPreference Chart { get; set; } = new GraphPreference();
        public DatabasePreference Database { get; set; } = new DatabasePreference();
        public DataviewPreference DataView { get; set; } = new DataviewPreference();
        public GeneralPreference General { get; set; } = new GeneralPreference();
        public IndicatorPreference Indicator { get; set; } = new IndicatorPreference();
        public LanguagePreference Language { get; set; } = new LanguagePreference();
        public MapPrefernce Mapping { get; set; } = new MapPrefernce();
        public MRUPreference MRU { get; set; } = new MRUPreference();
        public SoundPreference Sound { get; set; } = new SoundPreference();
        public AffectedDataview UserPreferenceChanged { get; set; }
        public DevInfo.Lib.DI_LibDAL.UserSelection.UserSelection UserSelection { get; set; } = new DevInfo.Lib.DI_LibDAL.UserSelection.UserSelection();

        /// <summary>
        /// Reads a preference file written by XmlSerializer. The language file is not needed here.
        /// </summary>
        public static UserPreference Load(string prefFile, string languageFile)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(UserPreference));
            using (StreamReader reader = new StreamReader(prefFile))
            {
                return (UserPreference)serializer.Deserialize(reader);
            }
        }

        [Serializable]
        public class GraphPreference
        {
            public int ChartType { get; set; }
        }

        [Serializable]
        public class DatabasePreference
        {
            public string DatabaseLanguage { get; set; } = string.Empty;
            public string DefaultDbInfo { get; set; } = string.Empty;
            public string SelectedConnectionDetail { get; set; }
            public string SelectedConnectionName { get; set; } = string.Empty;
            public string SelectedDatasetName { get; set; } = string.Empty;
            public string SelectedDatasetPrefix { get; set; } = string.Empty;
            public string SelectedDbInfo { get; set; } = string.Empty;
            public string SqlExpressInstanceName { get; set; } = string.Empty;
        }

        [Serializable]
        public class DataviewPreference
        {
            public bool AllowRowFiltering { get; set; }
            public Alignment DataValueAlignment { get; set; }
            public string DataviewAlternateColor { get; set; } = string.Empty;
            public int DecimalPrecision { get; set; }
            public int DIWizardGraphPreviewLimit { get; set; }
            public int DIWizardTablePreviewLimit { get; set; }
            public string Fields { get; set; }
            public int GraphPresentationLimit { get; set; }
            public int GraphPreviewLimit { get; set; }
            public string ICConventionGIds { get; set; } = string.Empty;
            public string ICFields { get; set; } = string.Empty;
            public string ICGoalGIds { get; set; } = string.Empty;
            public string ICInstitutionalGIds { get; set; } = string.Empty;
            public string ICSectorGIds { get; set; } = string.Empty;
            public string ICSourceGIds { get; set; } = string.Empty;
            public string ICThemeGIds { get; set; } = string.Empty;
            public string MetadataAreaField { get; set; } = string.Empty;
            public string MetadataIndicatorField { get; set; } = string.Empty;
            public string MetadataSourceField { get; set; } = string.Empty;
            public int PreviewHeight { get; set; }
            public bool ShowDataviewAlternateColor { get; set; }
            public bool ShowPreview { get; set; }
            public string SortFields { get; set; } = string.Empty;
            public int TablePresentationLimit { get; set; }
            public int TablePreviewLimit { get; set; }
        }

        [Serializable]
        public class GeneralPreference
        {
            public string AdaptationPath { get; set; } = string.Empty;
            public bool AreaDockHorizontal { get; set; }
            public bool ClassicView { get; set; }
            /// <summary>
            /// HTML colour of the application, e.g. "#243E94".
            /// </summary>
            public string GlobalColor { get; set; } = "#243E94";
            public bool IndicatorDockHorizontal { get; set; }
            public string LastGalleryLocation { get; set; } = string.Empty;
            public int PageNumber { get; set; }
            public int PageSize { get; set; }
            public string RecommendedSourceColor { get; set; } = string.Empty;
            public bool ShowAutoSelectDialog { get; set; }
            public bool ShowComments { get; set; }
            public bool ShowExcel { get; set; }
            public bool ShowGlobalColor { get; set; }
            public bool ShowPresentationSaveDialog { get; set; }
            public bool ShowRecommendedSourceColor { get; set; }
            public bool SortAreaTreeByAreaId { get; set; }
            public bool SourceDockHorizontal { get; set; }
        }

        [Serializable]
        public class IndicatorPreference
        {
            public ICType DefaultICType { get; set; }
            public ICTypes SelectedICType { get; set; } = ICTypes.All;
            public bool ShowIndicatorWithData { get; set; }
            public int XMLSelectedICType { get; set; }
        }

        [Serializable]
        public class LanguagePreference
        {
            public string FontName { get; set; } = string.Empty;
            public float FontSize { get; set; }
            public FontStyle FontStyle { get; set; }
            public string InterfaceLanguage { get; set; } = string.Empty;
        }

        [Serializable]
        public class MapPrefernce
        {
            public List<string> DefaultLegendColors { get; set; } = new List<string>();
            public string WorldWindPath { get; set; } = string.Empty;
        }

        [Serializable]
        public class MRUPreference
        {
            public List<string> MRUDatabase { get; set; } = new List<string>();
            public List<string> MRULanguage { get; set; } = new List<string>();
        }

        [Serializable]
        public class SoundPreference
        {
            public bool Mute { get; set; }
            public string SoundFile { get; set; } = string.Empty;
        }
    }
}
