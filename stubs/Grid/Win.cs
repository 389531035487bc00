// Stand-in for the third-party grid library's base namespace (Infragistics.Win): appearances, value lists and enums.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win
{
    public enum UIElementBorderStyle { Solid, Dotted, InsetSoft }

    public enum DefaultableBoolean { False, True }

    public enum GradientStyle { Vertical, Horizontal }

    public enum TextTrimming { EllipsisCharacter }

    public enum GradientAlignment { Element }

    public enum HAlign { Left }

    public enum HeaderStyle { WindowsXPCommand, XPThemed }

    public enum ValueListSortStyle { None, Ascending }

    /// <summary>
    /// Look of an element. Only Image (of a cell button) is drawn; the rest are plain properties.
    /// </summary>
    public class Appearance
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public HAlign TextHAlign { get; set; }
        public Image Image { get; set; }
    }

    /// <summary>
    /// One choice of a value list: the stored value and the text shown for it.
    /// </summary>
    public class ValueListItem
    {
        public ValueListItem()
        {
        }

        public ValueListItem(object dataValue, string displayText)
        {
            DataValue = dataValue;
            DisplayText = displayText;
        }

        public object DataValue { get; set; }

        public string DisplayText { get; set; }

        public override string ToString()
        {
            return DisplayText ?? string.Empty;
        }
    }

    /// <summary>
    /// A list read by index and enumerated; the owner fills it.
    /// </summary>
    public class ListCollection<T> : IEnumerable<T>
    {
        internal readonly List<T> List = new List<T>();

        public int Count
        {
            get { return List.Count; }
        }

        public T this[int index]
        {
            get { return List[index]; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return List.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return List.GetEnumerator();
        }
    }

    /// <summary>
    /// The items of a value list.
    /// </summary>
    public class ValueListItemsCollection : ListCollection<ValueListItem>
    {
        public ValueListItem Add(ValueListItem item)
        {
            List.Add(item);
            return item;
        }

        public ValueListItem Add(object dataValue, string displayText)
        {
            return Add(new ValueListItem(dataValue, displayText));
        }

        /// <summary>
        /// The value is both stored and shown.
        /// </summary>
        public ValueListItem Add(object value)
        {
            return Add(new ValueListItem(value, Convert.ToString(value)));
        }

        public void Clear()
        {
            List.Clear();
        }
    }

    /// <summary>
    /// A list of choices that a grid cell edits with.
    /// </summary>
    public class ValueList
    {
        public ValueList()
        {
            ValueListItems = new ValueListItemsCollection();
        }

        public ValueListItemsCollection ValueListItems { get; private set; }

        public ValueListSortStyle SortStyle { get; set; }

        /// <summary>
        /// The items as shown: sorted by display text when SortStyle is Ascending.
        /// </summary>
        internal List<ValueListItem> GetShownItems()
        {
            List<ValueListItem> shown = new List<ValueListItem>(ValueListItems);
            if (SortStyle == ValueListSortStyle.Ascending)
            {
                shown.Sort((a, b) => string.Compare(a.DisplayText, b.DisplayText, StringComparison.CurrentCultureIgnoreCase));
            }
            return shown;
        }

        /// <summary>
        /// The first item whose data value has the same text as the value, or null.
        /// </summary>
        internal ValueListItem FindByDataValue(object value)
        {
            string text = Convert.ToString(value);
            return ValueListItems.List.Find(item => Convert.ToString(item.DataValue) == text);
        }

        /// <summary>
        /// The first item whose display text matches (ignoring case), or null.
        /// </summary>
        internal ValueListItem FindByDisplayText(string text)
        {
            return ValueListItems.List.Find(item => string.Equals(item.DisplayText ?? string.Empty, text ?? string.Empty, StringComparison.CurrentCultureIgnoreCase));
        }
    }
}
