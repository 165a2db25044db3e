/*
 * Exposes a masked input control to UI Automation, and the Value pattern is the only pattern it
 * offers. Reads go through the owner's bindable value property. Writes parse the incoming string
 * according to the owner's concrete input type and then assign that type's Value. Class name and
 * help text both report the name of the matched input type. Item status packs value, mask, text,
 * selection, placeholder and base control status into one "!#"-delimited string. Every member
 * reaches the control through OwnerCasted, and the peer keeps no state of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// AutomationPeer for the RadMaskedInputBase control.
    /// </summary>
    public class RadMaskedInputBaseAutomationPeer : FrameworkElementAutomationPeer, IValueProvider
    {
        /// <summary>
        /// RadMaskedInputBaseAutomationPeer instance
        /// </summary>
        /// <param name="owner">RadMaskedInputBase that this peer represents</param>
        public RadMaskedInputBaseAutomationPeer(RadMaskedInputBase owner)
            : base(owner)
        {
        }

        #region IValueProvider Members

        string IValueProvider.Value
        {
            get
            {
                // Convert.ToString turns a null value into an empty string, so automation clients
                // get text rather than null; any other value is formatted by its own conversion.
                return Convert.ToString(this.OwnerCasted.GetValue(this.OwnerCasted.BindableValueProperty));
            }
        }

        bool IValueProvider.IsReadOnly
        {
            get
            {
                // Mirrors the control's own IsReadOnly flag.
                return this.OwnerCasted.IsReadOnly;
            }
        }
        #endregion

        RadMaskedInputBase OwnerCasted
        {
            get
            {
                // The constructor only accepts a RadMaskedInputBase, so this cast normally yields
                // that same owner; the null check in GetItemStatusCore still covers a null result.
                return this.Owner as RadMaskedInputBase;
            }
        }

        /// <summary>
        /// Gets the control pattern for this automation peer.
        /// </summary>
        /// <param name="patternInterface"></param>
        /// <returns></returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Any pattern other than Value gets null instead of the base class answer.
            if (patternInterface == PatternInterface.Value)
            {
                return this;
            }
            else
            {
                return null;
            }
        }

        #region IValueProvider Methods
        void IValueProvider.SetValue(string value)
        {
            Type type = this.OwnerCasted.GetType();
            // Matches the exact runtime type with ==, so an owner whose type derives from one of
            // these four matches no branch and the call leaves the control unchanged.
            if (type == typeof(RadMaskedNumericInput))
            {
                double val = 0.0;
                // TryParse uses the current culture. When the text does not parse, the method
                // returns without touching Value and without raising an error; for example "abc"
                // leaves the numeric value as it was.
                if (double.TryParse(value, out val))
                {
                    (this.OwnerCasted as RadMaskedNumericInput).Value = val;
                }
            }
            else if (type == typeof(RadMaskedCurrencyInput))
            {
                decimal val = 0.0M;
                if (decimal.TryParse(value, out val))
                {
                    (this.OwnerCasted as RadMaskedCurrencyInput).Value = val;
                }
            }
            else if (type == typeof(RadMaskedDateTimeInput))
            {
               // The DateTime.Now start value is always overwritten by TryParse, so a failed parse
               // still assigns nothing to the control.
               DateTime val = DateTime.Now;
               if (DateTime.TryParse(value, out val))
               {
                   (this.OwnerCasted as RadMaskedDateTimeInput).Value = val;
               }
            }
            else if (type == typeof(RadMaskedTextInput))
            {
                (this.OwnerCasted as RadMaskedTextInput).Value = value;
            }
        }
        #endregion

        #region string properties
        /// <summary>
        /// Returns the class name to the uitest framework
        /// </summary>
        /// <returns></returns>
        protected override string GetClassNameCore()
        {
            // Reports the matched input type's name, for example "RadMaskedCurrencyInput", or an
            // empty string for any other owner.
            return this.GetNameString();
        }

        /// <summary>
        /// Returns the name of the owner, or an empty string when it has none.
        /// </summary>
        /// <returns></returns>
        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            // A null base name also comes back as an empty string, so callers always get a
            // non-null result.
            if (!String.IsNullOrEmpty(name))
            {
                return name;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets a collection of automation peers that represent 
        /// the immediate logical children of this element.
        /// </summary>
        /// <returns>
        /// List containing the peer of each logical child.
        /// </returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
             // Adds nothing to the base result.
             return base.GetChildrenCore();
        }

        /// <summary>
        /// Help text is the same type name that GetClassNameCore reports.
        /// </summary>
        protected override string GetHelpTextCore()
        {
            return this.GetNameString();
        }

        /// <summary>
        /// Returns the item status of the owner to the uitest framework
        /// </summary>
        /// <returns></returns>
        protected override string GetItemStatusCore()
        {
            if (this.OwnerCasted != null)
            {
                StringBuilder sb = new StringBuilder();

                // Each field is followed by "!#" in a fixed order: value, mask, text, selection
                // start, selection length, placeholder, then the base control status. For example,
                // a numeric owner with Value 12, Text "12", caret at 2 and no selection gives
                // "12!#", then the mask, then "!#12!#2!#0!#", then the placeholder and "!#", then
                // the base status. Changing the order shifts every field's position in the output.
                sb.Append(string.Format("{0}!#", this.GetStringFromValue()));
                sb.Append(string.Format("{0}!#", this.OwnerCasted.Mask.ToString()));
                sb.Append(string.Format("{0}!#", this.GetTextString()));
                sb.Append(string.Format("{0}!#", this.OwnerCasted.SelectionStart.ToString()));
                sb.Append(string.Format("{0}!#", this.OwnerCasted.SelectionLength.ToString()));
                sb.Append(string.Format("{0}!#", this.OwnerCasted.Placeholder.ToString()));
                sb.Append(AutomationExtensions.GetBaseControlItemStatus(OwnerCasted));

                return sb.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The is tests run top to bottom, so the first matching branch wins. An owner matching
        /// none of them, or a value that is null, yields an empty string.
        /// </summary>
        private string GetStringFromValue()
        {
            string returnString = string.Empty;

            if (this.OwnerCasted is RadMaskedCurrencyInput)
            {
                RadMaskedCurrencyInput tempMaskedCurrency = this.OwnerCasted as RadMaskedCurrencyInput;
                returnString = tempMaskedCurrency.Value.HasValue ? tempMaskedCurrency.Value.ToString() : string.Empty;
            }
            else if (this.OwnerCasted is RadMaskedNumericInput)
            {
                RadMaskedNumericInput tempMaskedNumeric = this.OwnerCasted as RadMaskedNumericInput;
                returnString = tempMaskedNumeric.Value.HasValue ? tempMaskedNumeric.Value.ToString() : string.Empty;
            }
            else if (this.OwnerCasted is RadMaskedTextInput)
            {
                RadMaskedTextInput tempMaskedText = this.OwnerCasted as RadMaskedTextInput;
                // Null and empty text values both come back as an empty string.
                returnString = !String.IsNullOrEmpty(tempMaskedText.Value) ? tempMaskedText.Value : string.Empty;
            }
            else if (this.OwnerCasted is RadMaskedDateTimeInput)
            {
                RadMaskedDateTimeInput tempMaskedDateTime = this.OwnerCasted as RadMaskedDateTimeInput;
                returnString = tempMaskedDateTime.Value.HasValue ? tempMaskedDateTime.Value.ToString() : string.Empty;
            }

            return returnString;
        }

        /// <summary>
        /// Returns the control's Text for the four known input types and an empty string for any
        /// other owner.
        /// </summary>
        private string GetTextString()
        {
            if (this.OwnerCasted is RadMaskedCurrencyInput)
            {
                return (this.OwnerCasted as RadMaskedCurrencyInput).Text;
            }
            else if (this.OwnerCasted is RadMaskedNumericInput)
            {
                return (this.OwnerCasted as RadMaskedNumericInput).Text;
            }
            else if (this.OwnerCasted is RadMaskedTextInput)
            {
                return (this.OwnerCasted as RadMaskedTextInput).Text;
            }
            else if (this.OwnerCasted is RadMaskedDateTimeInput)
            {
                return (this.OwnerCasted as RadMaskedDateTimeInput).Text;
            }
            return string.Empty;
        }

        /// <summary>
        /// Uses is tests, so unlike SetValue a derived owner reports the name of the first base
        /// type it matches.
        /// </summary>
        private string GetNameString()
        {
            if (this.OwnerCasted is RadMaskedCurrencyInput)
            {
                return typeof(RadMaskedCurrencyInput).Name;
            }
            else if (this.OwnerCasted is RadMaskedNumericInput)
            {
                return typeof(RadMaskedNumericInput).Name;
            }
            else if (this.OwnerCasted is RadMaskedTextInput)
            {
                return typeof(RadMaskedTextInput).Name;
            }
            else if (this.OwnerCasted is RadMaskedDateTimeInput)
            {
                return typeof(RadMaskedDateTimeInput).Name;
            }
            return string.Empty;
        }

        #endregion
    }
}
