/*
 * Converts enum values to and from grid text, using each member's DescriptionAttribute when one
 * exists and its name otherwise. ConvertTo finds the field named after the value. ConvertFrom
 * looks for a matching description first and then parses the text as a member name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using FenreVan.Common;

namespace FenreVan.Project
{
    #region Setting "Window state"
    class WindowStateConverter : EnumConverter
    {
        private Type _enumType;
        /// <summary>
        /// The framework passes the property's enum type, for example WindowState, when it creates
        /// the converter from the attribute.
        /// </summary>
        public WindowStateConverter(Type type)
            : base(type)
        {
            _enumType = type;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            // Only string is accepted as a target; every other type is refused.
            return destType == typeof(string);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
           object value, Type destType)
        {
            // A value that is not a named member makes GetName return null, and GetField then
            // throws.
            var da = (DescriptionAttribute)Attribute.GetCustomAttribute(_enumType.GetField(Enum.GetName(_enumType, value)), typeof(DescriptionAttribute));
            return da != null ? da.Description : value.ToString();
        }


        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // GetFields also returns the enum's value__ field, which has no description and is
            // skipped.
            foreach (var fi in _enumType.GetFields())
            {
                var da = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
                if ((da != null) && ((string)value == da.Description))
                    return Enum.Parse(_enumType, fi.Name);
            }
            // Accepts the raw member name, case-sensitively; unknown text makes Enum.Parse throw.
            return Enum.Parse(_enumType, (string)value);
        }
    }
    #endregion
}
