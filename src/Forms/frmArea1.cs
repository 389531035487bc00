/*
 * Serves as a wizard step that shows the database's areas as a checkbox tree and records which
 * areas the user picked. Each time the form is activated, the tree is reloaded if the source or
 * database changed or the step was never loaded. Next, Previous and direct form jumps all store
 * the selection in Common.Utility as a comma-joined NId string, along with each area's child
 * Area_IDs. Next and a jump to frmProcess are cancelled when nothing is checked. Toolbar buttons
 * save the tree control's user preferences to XML or load them back, and the checkbox sets the
 * global PDF flag.
 */
#region Namespace Referred

using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DevInfo.Lib.DI_LibBAL.Utility;
using DevInfo.Lib.DI_LibDAL.Connection;
using DevInfo.Lib.DI_LibDAL.Queries;
using DevInfo.Lib.DI_LibWizForm;
using DevInfo.UC.DI_UCMessageBoxControl;
using DevInfo.UC.DI_UCToolbarControl;
using DevInfo.Lib.DI_LibBAL.UI.UserPreference;
using DIUserPreference = DevInfo.Lib.DI_LibBAL.UI.UserPreference.UserPreference;
using System.Windows.Forms;
using DevInfo.UC.Common;
using System.Xml;
using System.IO;
using DevInfo.UC.DI_UCTreeControl;
using System.Xml.Serialization;
#endregion

namespace di_Profile_Admin.Forms
{
    public partial class frmArea1 : WizForm
    {
        #region Local members
        /// <summary>
        /// Database path the tree was last loaded from. Activated compares it with the shared path,
        /// ignoring case, to decide whether to reload.
        /// </summary>
        string DBFileNameWPath = string.Empty;
        #endregion

        #region Contructors
        ///<summary>
        ///Initialises and create object instance, doesnt load anything
        ///<summary>
        public frmArea1()
        {
            InitializeComponent();
            
        }
        #endregion

        private void frmArea1_Load(object sender, EventArgs e)
        {
            EnableFinishButton = false;
            // Repaints, processes pending window messages, then repaints again before the toolbar
            // and border are changed.
            this.Refresh();
            Application.DoEvents();
            this.Refresh();
            EnableToolbar();
            base.FormBorderStyle = FormBorderStyle.None;

            // The localized caption is used only when a language file path is set; otherwise the
            // designer text stays.
            if (!string.IsNullOrEmpty(Common.Utility.DefaultLanguageFilePath))
            {
                this.chkPDF.Text = DILanguage.GetLanguageString("GENERATE_PDF");              
            }
        }

        private void frmArea1_Activated(object sender, EventArgs e)
        {
            // Reloads when either changed flag is set, when the shared database path differs from
            // the last one loaded (ignoring case), or when the area step has not been loaded yet.
            // The single bars evaluate every operand, including both ToUpper calls.
            if (Common.Utility.IsSourceFileChanged || Common.Utility.IsDatabaseFileChanged | DBFileNameWPath.ToUpper()!= Common.Utility.DBFileNameWPath.ToUpper() |!Common.Utility.IsAreaStepLoaded)
            {
                LoadAreaTreeSelectionControl();
                // Storing the path and setting the loaded flag stops later activations from
                // reloading. The two changed flags are not cleared here, so while either stays
                // true, every activation reloads.
                DBFileNameWPath = Common.Utility.DBFileNameWPath;
                Common.Utility.IsAreaStepLoaded = true;
            }
        }

        void frmArea1_DAFormFormSelectionChanged(ref string formName, NavigateArgs e)
        {


            // A direct jump to frmProcess is checked like Next and is cancelled, with a message,
            // when no area is selected. Jumps to any other form save the selection silently and
            // are never cancelled.
            if (formName.ToUpper() == "frmProcess".ToUpper())
            {
                e.Cancel = !CheckNSetAreaNids(true);
            }
            else
            {
                CheckNSetAreaNids(false);
            }


        }       

        #region Navigation Methods

        void frmArea1_DAFormNextClicked(ref NavigateArgs e)
        {
            e.Cancel = !CheckNSetAreaNids(true);
        }

        void frmArea1_DAFormPreviousClicked(ref NavigateArgs e)
        {
            // Going back still saves the current selection but never blocks navigation.
            CheckNSetAreaNids(false);
        }

        void frmArea1_DAFormCancelClicked(ref NavigateArgs e)
        {
            // Navigation is cancelled unless CloseApplication(true) returns true.
            e.Cancel = !Common.Utility.CloseApplication(true);

        }
        #endregion

        #region Toolbar Methods
        //This function enables the serialize and deserialize toolbar buttons
        private void EnableToolbar()
        {
            EnableButton(ButtonTypes.Deserialize);
            EnableButton(ButtonTypes.Serialize);
        }

        private void frmArea1_DAFormToolBarButtonClicked(ButtonTypes buttonLocation)
        {
            // Only the two buttons enabled in EnableToolbar are handled; any other button type is
            // ignored.
            switch (buttonLocation)
            {
                case ButtonTypes.Deserialize:
                    DeserializeSelection();
                    break;
                case ButtonTypes.Serialize:
                    SerializeSelection();
                    break;

            }
        }

        //this function used to Serilaze the output to XML file
        private void SerializeSelection()
        {
            SaveFileDialog sfdSerilize = new SaveFileDialog();
            sfdSerilize.Filter = "XML Files(*.xml)|*.xml";
            if (sfdSerilize.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The serializer is built from the runtime type of the control's preferences,
                    // while DeserializeSelection reads files back as DIUserPreference.
                    XmlSerializer x = new XmlSerializer(areaTreeSelectionControl.UserPrefences.GetType());
                    StringBuilder sb = new StringBuilder();
                    StringWriter sw = new StringWriter(sb);
                    x.Serialize(sw, areaTreeSelectionControl.UserPrefences);
                    XmlDocument doc = new XmlDocument();
                    // The serialized text is reparsed into an XmlDocument before it is written. A
                    // failure anywhere in this block is shown to the user.
                    doc.LoadXml(sb.ToString());
                    doc.Save(sfdSerilize.FileName);
                }
                catch (Exception ex)
                {
                    Common.LanguageStrings.ShowErrorMessageBox(ex);
                }
            }
        }

        //this function used to Deserialize xml file content to get back the values as text format
        private void DeserializeSelection()
        {
            OpenFileDialog ofdDeserializeSelection = new OpenFileDialog();
            ofdDeserializeSelection.Filter = "XML Files(*.xml)|*.xml";

            if (ofdDeserializeSelection.ShowDialog() == DialogResult.OK)
            {
                try
                {
                   // The control's preferences are replaced only after Deserialize returns. If the
                   // file is unreadable or does not match the type, a generic open error is shown
                   // and the current preferences stay as they were.
                   XmlSerializer x = new XmlSerializer(typeof(DIUserPreference));
                   using (TextReader tr = new StreamReader(ofdDeserializeSelection.FileName))
                   {
                       areaTreeSelectionControl.UserPrefences = (DIUserPreference)x.Deserialize(tr);
                       tr.Close();
                   }
                
                }
                catch (Exception)
                {
                    MessageBoxControl.ShowMsg(DIMessage.ERR_OPEN, Msg_IconType.Error, Msg_ButtonType.Ok);
                }
            }
        }
        #endregion

        private void chkPDF_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the checkbox state in a shared flag instead of on this form.
            Common.Utility.GeneratePDF = chkPDF.Checked;
        }

        #region Tree method
        /// <summary>
        /// Load the tree selecton control
        /// </summary>
        private void LoadAreaTreeSelectionControl()
        {
            areaTreeSelectionControl.TreeType = TreeType.Area;
            areaTreeSelectionControl.DITreeControl.AreaTreeDisplay = TreeDisplayType.CheckBox;
            // Loads from the shared connection and query objects; the global color is applied
            // after loading.
            areaTreeSelectionControl.LoadTreeSelectionControl(Common.Utility.DBConnection, Common.Utility.DBQueries, DICommon.LangaugeFileNameWithPath, DICommon.DefaultFolder.DefaultExchangeTempFolder);
            areaTreeSelectionControl.GlobalColor = CommonUtility.GlobalColor;
        }
        /// <summary>
        /// Sets selected Area Nids to Common Utility.SelctedArea NIds String
        /// </summary>
        private void SetSelectedAreaNIds()
        {
            // For example, checked NIds 5 and 12 give "5,12", and an empty selection gives "".
            string areaString = string.Join(",", areaTreeSelectionControl.SelectedNIds.ToArray());
            // set Block Ids for selected Areaa 
            Common.Utility.ProfileTemplateFile.AreaBlockIds = GetAreaNIdForBlocksFromAreaID(areaString);
            // AreaBlockIds is rebuilt on every call, but IsProcessCompleted is cleared only when
            // the joined string differs. Because the comparison is on text, "12,5" after "5,12"
            // counts as a change.
            if (Common.Utility.SelectedAreasID != areaString)
            {
                Common.Utility.IsProcessCompleted = false;
                Common.Utility.SelectedAreasID = areaString;
            }
        }

        /// <summary>
        /// Returns, for each selected Area Nid, the delimited Area IDs of its child areas
        /// </summary>
        /// <returns></returns>
        private Dictionary<int, string> GetAreaNIdForBlocksFromAreaID(string SelectedAreasID)
        {
            Dictionary<int, string> dicAreaBlockId = new Dictionary<int, string>();
            string[] selectedArea;
            string areaLevel = "0";
            string selectAreaLevel = string.Empty; // select query for Area Level
            DataTable dtAreaLevel = null;
            DataTable dtChildArea = null;
            // Null or empty input returns an empty dictionary without querying.
            if (!string.IsNullOrEmpty(SelectedAreasID))
            {
                // Empty pieces are dropped, so "5,,12" yields two areas.
                selectedArea = SelectedAreasID.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (string selArea in selectedArea)
                {
                    selectAreaLevel = Common.Utility.DBQueries.Area.GetArea(FilterFieldType.Area_NId, selArea);
                    dtAreaLevel = Common.Utility.DBConnection.ExecuteDataTable(selectAreaLevel);
                    // When no row is found, areaLevel keeps its previous value: "0" for the first
                    // area, otherwise the level of the area before it.
                    if (dtAreaLevel.Rows.Count > 0)
                    {
                        // A DBNull level converts to "", so that area is skipped by the next check
                        // and gets no dictionary entry.
                        areaLevel = Convert.ToString(dtAreaLevel.Rows[0]["Area_Level"]);
                    }
                    if (!string.IsNullOrEmpty(areaLevel))
                    {
                        // Passes the area's NId, its level and the next level. For example, area
                        // 12 at level 2 queries with 12, 2 and 3.
                        selectAreaLevel = Common.Utility.DBQueries.Area.GetAreaByParentNId(Convert.ToInt32(selArea), Convert.ToInt32(areaLevel), Convert.ToInt32(areaLevel) + 1);
                        dtChildArea = Common.Utility.DBConnection.ExecuteDataTable(selectAreaLevel);
                        // Keyed by the area NId, with its child Area_IDs as one delimited string.
                        // The same NId appearing twice in the input would make Add throw.
                        dicAreaBlockId.Add(Convert.ToInt32(selArea), DIConnection.GetDelimitedValuesFromDataTable(dtChildArea, "Area_ID"));
                    }
                }
            }
            return dicAreaBlockId;
        }

        ///<summary>
        ///This method sets the Area_NIds sellected in the tree selection control. 
        ///Returns false when no area is selected.  
        ///</summary>
        private bool CheckNSetAreaNids(bool showMessageBox)
        {
            bool isAreaNidsSet = true;

            // The selection is stored before the check, so it is updated even when this method
            // returns false.
            SetSelectedAreaNIds();
            if (string.IsNullOrEmpty(Common.Utility.SelectedAreasID))
            {
                if (showMessageBox)
                {
                    Common.LanguageStrings.ShowMessageBox(Common.LanguageStrings.SelectArea, false);
                }
                isAreaNidsSet = false;
            }
            return isAreaNidsSet;
        }
        #endregion
    }
}
