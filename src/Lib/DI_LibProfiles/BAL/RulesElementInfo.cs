using System;
using System.Collections.Generic;

namespace DevInfo.Lib.DI_LibProfiles.BAL
{
    /// <summary>
    /// One choice offered to the user: the text shown and the enum value (as an int) behind it.
    /// </summary>
    public class RulesElementInfo
    {
        public RulesElementInfo()
        {
        }

        public RulesElementInfo(string elementTextValue, int elementKeyValue)
        {
            this.ElementTextValue = elementTextValue;
            this.ElementKeyValue = elementKeyValue;
        }

        public string ElementTextValue { get; set; } = string.Empty;

        public int ElementKeyValue { get; set; }
    }

    /// <summary>
    /// A list of choices that can be looked up by text or by key.
    /// </summary>
    public class RulesElementInfoList : List<RulesElementInfo>
    {
        /// <summary>
        /// The type whose text matches (case-insensitive) or whose key is the given number;
        /// Default for an empty or unknown text.
        /// </summary>
        public WhereClauseElementsType GetWhereClauseElementType(string text)
        {
            WhereClauseElementsType retVal = WhereClauseElementsType.Default;
            string value = (text ?? string.Empty).Trim();

            foreach (RulesElementInfo item in this)
            {
                if (string.Equals(item.ElementTextValue, value, StringComparison.OrdinalIgnoreCase)
                    || item.ElementKeyValue.ToString() == value)
                {
                    retVal = (WhereClauseElementsType)item.ElementKeyValue;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// The text of the item with this key; "" when there is none.
        /// </summary>
        public string GetWhereClauseElementText(int key)
        {
            string retVal = string.Empty;

            foreach (RulesElementInfo item in this)
            {
                if (item.ElementKeyValue == key)
                {
                    retVal = item.ElementTextValue;
                    break;
                }
            }

            return retVal;
        }
    }
}
