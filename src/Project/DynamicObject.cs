namespace FenreVan.Project {
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;
  using System.Reflection;
  using System.Reflection.Emit;
  using System.Runtime.InteropServices;

  /// <summary>
  /// Base of the project's DynamicClass: the object that page scripts see as FenreVan.Variables.
  /// Every generated property setter calls UpdateProperty with its own name.
  /// </summary>
  [ComVisible(true)]
  public class DynamicObjectBase {
    public delegate void UpdatePropertyHandler(string propertyName);
    public event UpdatePropertyHandler OnUpdateProperty;

    public void UpdateProperty(string propertyName) {
      if (OnUpdateProperty != null) OnUpdateProperty(propertyName);
    }

    /// <summary>
    /// Makes a class deriving from DynamicObjectBase with one public property per variable,
    /// typed by its VarType (arrays as CTArray). Variables without a valid name are left out.
    /// </summary>
    public static Type CreateClass(IEnumerable<CTVariable> variables) {
      AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("FenreVan.Variables"), AssemblyBuilderAccess.Run);
      ModuleBuilder module = assembly.DefineDynamicModule("FenreVan.Variables");
      TypeBuilder type = module.DefineType("FenreVan.Variables", TypeAttributes.Public | TypeAttributes.Class, typeof(DynamicObjectBase));
      type.SetCustomAttribute(new CustomAttributeBuilder(typeof(ComVisibleAttribute).GetConstructor(new[] { typeof(bool) }), new object[] { true }));
      MethodInfo update = typeof(DynamicObjectBase).GetMethod("UpdateProperty");
      Microsoft.CSharp.CSharpCodeProvider provider = new Microsoft.CSharp.CSharpCodeProvider();
      HashSet<string> names = new HashSet<string>();
      foreach (CTVariable variable in variables) {
        if (!provider.IsValidIdentifier(variable.Name) || !names.Add(variable.Name)) continue;
        Type propertyType = GetType((CTVariable.VarType)variable.VariableType);
        FieldBuilder field = type.DefineField("_" + variable.Name, propertyType, FieldAttributes.Private);
        PropertyBuilder property = type.DefineProperty(variable.Name, PropertyAttributes.None, propertyType, null);
        MethodAttributes attributes = MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig;

        MethodBuilder getter = type.DefineMethod("get_" + variable.Name, attributes, propertyType, Type.EmptyTypes);
        ILGenerator il = getter.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldfld, field);
        il.Emit(OpCodes.Ret);
        property.SetGetMethod(getter);

        MethodBuilder setter = type.DefineMethod("set_" + variable.Name, attributes, null, new[] { propertyType });
        il = setter.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldarg_1);
        il.Emit(OpCodes.Stfld, field);
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldstr, variable.Name);
        il.Emit(OpCodes.Call, update);
        il.Emit(OpCodes.Ret);
        property.SetSetMethod(setter);
      }
      return type.CreateType();
    }

    private static Type GetType(CTVariable.VarType varType) {
      switch (varType) {
        case CTVariable.VarType.Integer: return typeof(int);
        case CTVariable.VarType.DecimalNumber: return typeof(decimal);
        case CTVariable.VarType.DateTime: return typeof(DateTime);
        case CTVariable.VarType.Array_String:
        case CTVariable.VarType.Array_Integer:
        case CTVariable.VarType.Array_DecimalNumber:
        case CTVariable.VarType.Array_DateTime: return typeof(CTArray);
        default: return typeof(string);
      }
    }
  }

  /// <summary>
  /// Holds one instance of a DynamicClass and reads and writes its properties by name. Names that
  /// are no property, such as the pseudo-names "\u0007phone" and "\u0007email" that stand for the
  /// contact's phone and email, are kept aside by name. OnUpdateProperty tells of every change,
  /// from C# or from a page script.
  /// </summary>
  public class DynamicObject {
    private DynamicObjectBase instance;
    private Dictionary<string, object> pseudo = new Dictionary<string, object>();
    private bool silent;

    public event DynamicObjectBase.UpdatePropertyHandler OnUpdateProperty;

    public DynamicObject(Type type) {
      instance = (DynamicObjectBase)Activator.CreateInstance(type);
      // Array variables start as empty arrays.
      foreach (PropertyInfo property in type.GetProperties().Where(p => p.PropertyType == typeof(CTArray)))
        property.SetValue(instance, new CTArray(), null);
      instance.OnUpdateProperty += instance_OnUpdateProperty;
    }

    public DynamicObjectBase Object {
      get { return instance; }
    }

    private void instance_OnUpdateProperty(string propertyName) {
      if (!silent && OnUpdateProperty != null) OnUpdateProperty(propertyName);
    }

    /// <summary>
    /// Returns the value, or null for an unknown name. With deep set an array comes back as a
    /// copy; otherwise the variable's own array is returned.
    /// </summary>
    public object GetPropertyValue(string name, bool deep) {
      PropertyInfo property = instance.GetType().GetProperty(name);
      object value;
      if (property == null)
        pseudo.TryGetValue(name, out value);
      else
        value = property.GetValue(instance, null);
      if (deep && value is CTArray) value = ((CTArray)value).Copy();
      return value;
    }

    /// <summary>
    /// Sets the value, converted to the property's type (a string "12" for an Integer variable).
    /// With silent set no OnUpdateProperty is raised.
    /// </summary>
    public void SetPropertyValue(string name, object value, bool silent) {
      PropertyInfo property = instance.GetType().GetProperty(name);
      this.silent = silent;
      try {
        if (property == null) {
          pseudo[name] = value;
          instance_OnUpdateProperty(name);
        } else {
          if (value != null && !property.PropertyType.IsInstanceOfType(value))
            value = Convert.ChangeType(value, property.PropertyType, CultureInfo.CurrentCulture);
          property.SetValue(instance, value, null);
        }
      } finally {
        this.silent = false;
      }
    }
  }

  /// <summary>
  /// The value of an array variable, usable from page scripts.
  /// </summary>
  [ComVisible(true)]
  public class CTArray {
    private List<object> items = new List<object>();

    public int Length {
      get { return items.Count; }
    }

    /// <summary>
    /// Null for an index outside the array.
    /// </summary>
    public object GetItem(int index) {
      return index >= 0 && index < items.Count ? items[index] : null;
    }

    /// <summary>
    /// Sets item index. With extend set the array grows (with nulls) to reach the index;
    /// otherwise an index outside the array is ignored.
    /// </summary>
    public void SetItem(int index, object value, bool extend) {
      if (index < 0) return;
      if (extend)
        while (items.Count <= index) items.Add(null);
      if (index < items.Count) items[index] = value;
    }

    /// <summary>
    /// The items joined with ';', the separator of an array's default value.
    /// </summary>
    public string GetItems() {
      return string.Join(";", items.Select(i => Convert.ToString(i)));
    }

    public CTArray Copy() {
      CTArray copy = new CTArray();
      copy.items.AddRange(items);
      return copy;
    }

    /// <summary>
    /// Sorts ascending, or descending when order is "desc" (any case).
    /// </summary>
    public void SortItems(string order) {
      items.Sort(Comparer.Default.Compare);
      if (string.Equals(order, "desc", StringComparison.OrdinalIgnoreCase)) items.Reverse();
    }

    /// <summary>
    /// Drops repeated items, keeping the first of each.
    /// </summary>
    public void DistinctItems() {
      items = items.Distinct().ToList();
    }

    public void Clear() {
      items.Clear();
    }
  }
}
