// ConvertTo boolean variable to show/hide text
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace FenreVan.Project
{
    /// <summary>
    /// Changes the display text of booleans from True/False to Show/Hide.
    /// </summary>
    class ShowHideConverter : BooleanConverter
    {
        /// <summary>
        /// Index 0 stands for false and index 1 for true; both conversions rely on this order.
        /// </summary>
        string[] values = new string[] { "Show", "Hide" };
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (value is bool && destinationType == typeof(string))
            {
                return ((bool)value) ? values[1] : values[0];
            }
            // Other types and destinations go to BooleanConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string str = value as string;

            // The match is exact and case-sensitive, so "hide" falls through to the base
            // converter. A non-string value gives a null str, which matches neither entry.
            if (values[0] == str)
            {
                return false;
            }
            else if (values[1] == str)
            {
                return true;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
