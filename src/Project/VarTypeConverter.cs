using System;
using System.ComponentModel;
using System.Globalization;

namespace FenreVan.Project
{
    /// <summary>
    /// Shows a variable type as its description and reads a description back. The grids' Type
    /// combo cells convert between shown text and value with the bound property's converter under
    /// Mono, which does not look the text up in the combo's list.
    /// </summary>
    class VarTypeConverter : Int32Converter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is int && destinationType == typeof(string))
            {
                return CTVariable.GetVarTypeDescription((CTVariable.VarType)value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            foreach (CTVariable.VarType type in Enum.GetValues(typeof(CTVariable.VarType)))
            {
                if (CTVariable.GetVarTypeDescription(type) == value as string)
                {
                    return (int)type;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
