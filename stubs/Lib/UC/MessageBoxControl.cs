// Stand-in for the maker's message box control (UC.DI_UCMessageBoxControl): a MessageBox whose
// text comes from the language file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DevInfo.Lib.DI_LibBAL.Utility;

namespace DevInfo.UC.DI_UCMessageBoxControl
{
    public enum Msg_IconType
    {
        Error,
        Information,
        Question,
        Warning
    }

    public enum Msg_ButtonType
    {
        Ok,
        OkCancel,
        YesNo
    }

    public static class MessageBoxControl
    {
        /// <summary>
        /// The language file that holds the message texts.
        /// </summary>
        public static string XmlLanguageFilePath = string.Empty;

        /// <summary>
        /// Shows the text of key "MSG_" + (int)msg, with the application's name as caption.
        /// </summary>
        public static DialogResult ShowMsg(DIMessage msg, Msg_IconType icon, Msg_ButtonType buttons)
        {
            MessageBoxIcon msgIcon = MessageBoxIcon.Error;
            MessageBoxButtons msgButtons = MessageBoxButtons.OK;
            switch (icon)
            {
                case Msg_IconType.Information:
                    msgIcon = MessageBoxIcon.Information;
                    break;
                case Msg_IconType.Question:
                    msgIcon = MessageBoxIcon.Question;
                    break;
                case Msg_IconType.Warning:
                    msgIcon = MessageBoxIcon.Warning;
                    break;
            }
            switch (buttons)
            {
                case Msg_ButtonType.OkCancel:
                    msgButtons = MessageBoxButtons.OKCancel;
                    break;
                case Msg_ButtonType.YesNo:
                    msgButtons = MessageBoxButtons.YesNo;
                    break;
            }
            return MessageBox.Show(GetMessageText(msg), DICommon.ApplicationName, msgButtons, msgIcon);
        }

        /// <summary>
        /// The message's text from XmlLanguageFilePath, else from the open language file, else the
        /// enum name with '_' as spaces.
        /// </summary>
        internal static string GetMessageText(DIMessage msg)
        {
            string key = "MSG_" + ((int)msg).ToString();
            string text = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(XmlLanguageFilePath) && File.Exists(XmlLanguageFilePath))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(XmlLanguageFilePath);
                    DILanguage.ReadStrings(doc).TryGetValue(key, out text);
                }
            }
            catch (Exception)
            {
            }
            if (string.IsNullOrEmpty(text))
            {
                text = DILanguage.GetLanguageString(key);
            }
            if (string.IsNullOrEmpty(text))
            {
                text = msg.ToString().Replace("_", " ");
            }
            return text;
        }
    }
}
