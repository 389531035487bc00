/*
 * Holds the user-facing message strings, starting with English defaults that can be swapped for
 * translations, and shows message boxes titled with the application name.
 * UpdateStringsFrmLanguageFile only gives useful text once DILanguage has a language file open.
 * ShowMessageBox adapts the text and icon to whether a language file is configured.
 */
using DevInfo.Lib.DI_LibBAL.Utility;
using DevInfo.UC.DI_UCMessageBoxControl;
using System;
using System.Windows.Forms;

namespace di_Profile_Admin.Common
{
    internal static class LanguageStrings
    {
        internal static string NO_RECORDS_FOUND = "No records found";
        internal static string SelectArea = "Select area";
        internal static string SelectFile = "Select file";
        internal static string InvalidValue = "Invalid value";
        internal static string FileInUse = "File in use";
        internal static string ConfirmToExit = "Confirm to exit";
        internal static string SelectDatabase = "Select Database";
        internal static string InvalidFileFormat = "Invalid file format";

        /// <summary>
        /// Each key is "MSG_" plus the integer value of a DIMessage member. SelectDatabase is read
        /// from the ProvideDBConnectStr message. NO_RECORDS_FOUND is not replaced here and keeps
        /// its English default.
        /// </summary>
        internal static void UpdateStringsFrmLanguageFile()
        {
            LanguageStrings.SelectArea = DILanguage.GetLanguageString("MSG_" + ((int)DIMessage.SelectArea).ToString());

            LanguageStrings.SelectFile = DILanguage.GetLanguageString("MSG_" + ((int)DIMessage.SelectFile).ToString());

            LanguageStrings.InvalidValue = DILanguage.GetLanguageString("MSG_" + ((int)DIMessage.InvalidValue).ToString());

            LanguageStrings.FileInUse = DILanguage.GetLanguageString("MSG_" + ((int)DIMessage.FileInUse).ToString());

            LanguageStrings.ConfirmToExit = DILanguage.GetLanguageString("MSG_" + ((int)DIMessage.ConfirmToExit).ToString());

            LanguageStrings.SelectDatabase = DILanguage.GetLanguageString("MSG_" + ((int)DIMessage.ProvideDBConnectStr).ToString());

            LanguageStrings.InvalidFileFormat = DILanguage.GetLanguageString("MSG_" + ((int)DIMessage.InvalidFileFormat).ToString());
        }
        internal static DialogResult ShowMessageBox(string messageString, bool showCancelButton)
        {
            DialogResult dlgResult = DialogResult.Cancel;
            MessageBoxIcon msgBoxIcon = MessageBoxIcon.Asterisk;
            string strTranslatedMSG = string.Empty;
            // This compares by value, so the question icon appears whenever the text equals the
            // current ConfirmToExit string, whether that string is the default or the translation.
            if (messageString == ConfirmToExit)
            {
                msgBoxIcon = MessageBoxIcon.Question;
            }
            // With a language file, the text is used as a lookup key and is kept as it is when the
            // lookup returns nothing. Without a language file, underscores become spaces, so
            // "Select_file" is shown as "Select file".
            if (!string.IsNullOrEmpty(Utility.DefaultLanguageFilePath))
            {
                strTranslatedMSG = DILanguage.GetLanguageString(messageString);
                if (!string.IsNullOrEmpty(strTranslatedMSG))
                {
                    messageString = strTranslatedMSG;
                }
            }
            else
            {
                messageString = messageString.Replace("_", " ");
            }
            if (showCancelButton)
            {
                dlgResult = MessageBox.Show(messageString, Utility.ApplicationName, MessageBoxButtons.OKCancel, msgBoxIcon);
            }
            else
            {
                dlgResult = MessageBox.Show(messageString, Utility.ApplicationName, MessageBoxButtons.OK, msgBoxIcon);
            }
            return dlgResult;
        }
        /// <summary>
        /// Shows the full exception text, including its stack trace, with only an OK button.
        /// </summary>
        internal static DialogResult ShowErrorMessageBox(Exception ex)
        {
            DialogResult dlgResult = DialogResult.Cancel;
            dlgResult = MessageBox.Show(ex.ToString(), Utility.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return dlgResult;
        }
    }
}
