namespace FenreVan.Project {
  using System.ComponentModel;

  /// <summary>
  /// Like StringListConverter, with its own static list (all variables), filled by the matching
  /// CTComponent.Available* property.
  /// </summary>
  public sealed class VariableListConverter : StringConverter {
    public static string[] value;

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
      return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      return new StandardValuesCollection(VariableListConverter.value);
    }
  }

  /// <summary>
  /// Like StringListConverter, with its own static list (the String variables), filled by the matching
  /// CTComponent.Available* property.
  /// </summary>
  public sealed class StringVariableListConverter : StringConverter {
    public static string[] value;

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
      return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      return new StandardValuesCollection(StringVariableListConverter.value);
    }
  }

  /// <summary>
  /// Like StringListConverter, with its own static list (the variables of a simple type), filled by the matching
  /// CTComponent.Available* property.
  /// </summary>
  public sealed class SimpleVariableListConverter : StringConverter {
    public static string[] value;

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
      return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      return new StandardValuesCollection(SimpleVariableListConverter.value);
    }
  }

  /// <summary>
  /// Like StringListConverter, with its own static list (the DateTime variables), filled by the matching
  /// CTComponent.Available* property.
  /// </summary>
  public sealed class DateTimeVariableListConverter : StringConverter {
    public static string[] value;

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
      return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      return new StandardValuesCollection(DateTimeVariableListConverter.value);
    }
  }

  /// <summary>
  /// Like StringListConverter, with its own static list (the input types), filled by the matching
  /// CTComponent.Available* property.
  /// </summary>
  public sealed class DataTypeListConverter : StringConverter {
    public static string[] value;

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
      return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      return new StandardValuesCollection(DataTypeListConverter.value);
    }
  }

  /// <summary>
  /// Like StringListConverter, with its own static list (the calendar types), filled by the matching
  /// CTComponent.Available* property.
  /// </summary>
  public sealed class CalendarListConverter : StringConverter {
    public static string[] value;

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
      return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      return new StandardValuesCollection(CalendarListConverter.value);
    }
  }
}
