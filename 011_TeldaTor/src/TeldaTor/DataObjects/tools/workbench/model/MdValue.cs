/*
 * A displayable metadata value: text, a default text, an optional pick list that can restrict what
 * counts as valid, case sensitivity, display colours, and read-only and save flags. Equality
 * compares the text only. ToString and CompareTo fall back to the default text. A shared NA
 * instance ("-", gray, read-only) always sorts after every other value. getBool and getDefBool
 * read the literal "true".
 */
using System;
using System.Collections;
using Telerik.OpenAccess.Sdk.IDEMetaData;

using System.Drawing;

namespace TeldaTor.DataObjects.tools.workbench.model
{
    public class MdValue : System.IComparable, IMdValue
    {
        public const String NAS = "-";
        protected internal String text;
        protected internal String defText;
        protected internal System.Collections.IList pickList;
        /// <summary>
        /// Restriction to the pick list and case-sensitive matching are on by default.
        /// </summary>
        protected internal bool onlyFromPickList = true;
        protected internal bool caseSensitive = true;
        protected internal bool warningOnError = false;
        protected internal System.Drawing.Color defaultColor;
        protected internal System.Drawing.Color color = System.Drawing.Color.Blue;
        protected internal bool readOnly;
        private bool shouldSaveValue = true;
        /// <summary>
        /// Shared not-available marker, built in the static constructor and recognised by reference
        /// in CompareTo.
        /// </summary>
        public static readonly MdValue NA;
        public MdValue()
        {
        }

        public MdValue(String text)
        {
            this.text = text;
        }

        public virtual String getText()
        {
            return text;
        }

        public virtual void setText(String text)
        {
            this.text = text;
        }

        public virtual System.Collections.IList getPickList()
        {
            return pickList;
        }

        public virtual void setPickList(System.Collections.IList pickList)
        {
            this.pickList = pickList;
        }

        public virtual bool isOnlyFromPickList()
        {
            return onlyFromPickList;
        }

        public virtual void setOnlyFromPickList(bool onlyFromPickList)
        {
            this.onlyFromPickList = onlyFromPickList;
        }

        public virtual String getDefText()
        {
            return defText;
        }

        public virtual void setDefText(String defText)
        {
            this.defText = defText;
        }

        /// <returns>The verification result.</returns>
        public virtual bool isValid()
        {

            // Validation passes whenever the restriction is off, there is no pick list, or the
            // text is null; otherwise the text must be in the list.
            if (!onlyFromPickList || pickList == null)
            {
                return true;
            }
            if (text != null)
            {
                if (!caseSensitive)
                {
                    return containsCaseInsensitive(pickList, text);
                }
                return pickList.Contains(text);
            }
            return true;
        }

        private static bool EqualsIgnoreCase(string a, string b)
        {
            return StringComparer.OrdinalIgnoreCase.Equals(a, b);
        }

        /// <summary>
        /// Each entry is cut at its first space before an ordinal case-insensitive comparison, so
        /// the entry "varchar (x)" matches the text "VARCHAR". Every entry must be a string, or the
        /// cast throws.
        /// </summary>
        private static bool containsCaseInsensitive(System.Collections.IList pickList, string text)
        {
            int lastIndexOf = -1;
            IEnumerator iter = pickList.GetEnumerator();
            while (iter.MoveNext())
            {
                string availableValue = (string)iter.Current;
                lastIndexOf = availableValue.IndexOf(' ');
                if (lastIndexOf != -1)
                    availableValue = availableValue.Substring(0, lastIndexOf);
                if (EqualsIgnoreCase(availableValue, text))
                {
                    return true;
                }
            }
            return false;
        }

        public virtual System.Drawing.Color getDefaultColor()
        {
            return defaultColor;
        }

        public virtual void setDefaultColor(System.Drawing.Color defaultColor)
        {
            this.defaultColor = defaultColor;
        }

        public virtual System.Drawing.Color getColor()
        {
            return color;
        }

        public virtual void setColor(System.Drawing.Color color)
        {
            this.color = color;
        }

        /// <summary>
        /// Equality compares only text, with two nulls equal. Case sensitivity follows this
        /// instance's flag, not the other's; default text, colours and flags are ignored.
        /// </summary>
        public override bool Equals(System.Object o)
        {
            MdValue other = o as MdValue;
            if (other != null)
            {
                String val = other.text;
                if (text == null && val == null)
                    return true;
                if (text == null || val == null)
                    return false;
                if (caseSensitive)
                    return text.Equals(val);
                return EqualsIgnoreCase(text, val);
            }
            return false;
        }

        /// <summary>
        /// Falls back to defText when no text is set, so the result can still be null.
        /// </summary>
        public override String ToString()
        {
            if (text == null)
                return defText;
            return text;
        }

        public override int GetHashCode()
        {
            if (text == null)
                return 0;
            return text.GetHashCode();
        }

        /// <summary>
        /// The argument must be an MdValue, or the cast throws. NA sorts last; otherwise the
        /// displayed strings compare ordinally, with null first, so "B" (66) sorts before "a" (97).
        /// </summary>
        public virtual int CompareTo(System.Object o)
        {
            MdValue other = (MdValue)o;
            if (this == NA)
            {
                if (other == NA)
                    return 0;
                return 1;
            }
            if (other == NA)
                return -1;
            String str = this.ToString();
            String oth = other.ToString();
            if (str == null)
            {
                if (oth == null)
                    return 0;
                return -1;
            }
            if (oth == null)
                return 1;
            return String.CompareOrdinal(str, oth);
        }

        public virtual bool isReadOnly()
        {
            return readOnly;
        }

        public virtual void setReadOnly(bool readOnly)
        {
            this.readOnly = readOnly;
        }

        public virtual bool isCaseSensitive()
        {
            return caseSensitive;
        }

        public virtual void setCaseSensitive(bool caseSensitive)
        {
            this.caseSensitive = caseSensitive;
        }

        public virtual bool isWarningOnError()
        {
            return warningOnError;
        }

        public virtual void setWarningOnError(bool warningOnError)
        {
            this.warningOnError = warningOnError;
        }

        public virtual String formatPickListEntry(String s)
        {
            return s;
        }

        public virtual String parsePickListEntry(String s)
        {
            return s;
        }

        /// <summary>
        /// Only exactly lowercase "true" counts; "True" or null gives false.
        /// </summary>
        public virtual bool getDefBool()
        {
            return defText != null && defText.Equals("true");
        }

        public virtual bool getBool()
        {
            return text != null && text.Equals("true");
        }

        public virtual void setSaveValue(bool saveValue)
        {
            this.shouldSaveValue = saveValue;
        }

        public virtual bool saveValue()
        {
            return this.shouldSaveValue;
        }

        /// <summary>
        /// Builds NA once, gray and read-only, before any use of the class.
        /// </summary>
        static MdValue()
        {
            NA = new MdValue(NAS);
            NA.color = System.Drawing.Color.Gray;
            NA.readOnly = true;
        }
    }
}
