/*
 * Maps the parts of an RDL report definition that the report code reads and writes onto classes
 * for XmlSerializer. An element with mixed children holds them in an Items array. Where the
 * element names cannot be told from the item alone, a parallel ItemsElementName array of a choice
 * enum names each entry, and the two arrays must stay the same length and in step. Report adds
 * lookups over its top-level items. DataSetType builds a whole data set, with fields, query and
 * filters, from the variables and the wizard's filter and parameter entries.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using FenreVan.Project;

// The RDL 2008/01 report definition, as far as ReportWizardController reads and writes it. Every
// type keeps its child elements in document order in Items; elements the wizard never touches are
// kept as XmlElement entries, so a report read and written again loses nothing.
namespace FenreVan.Reports
{
    internal static class Rdl
    {
        /// <summary>
        /// Namespace that every type here and its child elements are written in, given as the
        /// XmlType and XmlRoot namespace.
        /// </summary>
        public const string Ns = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";
        /// <summary>
        /// Designer namespace; here it is used only for a field's TypeName element.
        /// </summary>
        public const string DesignerNs = "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner";
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    [XmlRoot("Report", Namespace = Rdl.Ns, IsNullable = false)]
    public class Report
    {
        /// <summary>
        /// XmlAnyElement catches each child that none of the named elements matches and keeps it as
        /// an XmlElement, so it is written back; its entry in ItemsElementName is
        /// ItemsChoiceType80.Item.
        /// </summary>
        [XmlAnyElement]
        [XmlElement("Author", typeof(string))]
        [XmlElement("Body", typeof(BodyType))]
        [XmlElement("CustomProperties", typeof(CustomPropertiesType))]
        [XmlElement("DataSets", typeof(DataSetsType))]
        [XmlElement("DataSources", typeof(DataSourcesType))]
        [XmlElement("Description", typeof(StringLocIDType))]
        [XmlElement("ReportParameters", typeof(ReportParametersType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// One choice value per Items entry, at the same index; XmlSerializer takes each element's
        /// name from here. Code that adds to Items must add the matching value in the same place.
        /// </summary>
        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType80[] ItemsElementName { get; set; }

        /// <summary>
        /// The first of the report's own items that is exactly of the given type, or null.
        /// </summary>
        public object GetItemOfType(Type type)
        {
            // Compares exact runtime types, so a derived type does not match, and only the first
            // matching entry is returned.
            foreach (object item in Items)
            {
                if (item != null && item.GetType() == type)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// The report's own element of another namespace with this local name, e.g. "ReportID"
        /// finds rd:ReportID; null when there is none.
        /// </summary>
        public XmlElement GetXmlElement(string name)
        {
            foreach (object item in Items)
            {
                // Matches on the local name alone, ignoring the namespace, and looks only at
                // XmlElement entries, that is, children not bound to a typed member.
                if (item is XmlElement && (item as XmlElement).LocalName == name)
                    return item as XmlElement;
            }
            return null;
        }
    }

    [XmlType(Namespace = Rdl.Ns, IncludeInSchema = false)]
    public enum ItemsChoiceType80
    {
        /// <summary>
        /// Choice value for the entries caught by XmlAnyElement, which are written under their own
        /// element name.
        /// </summary>
        [XmlEnum("##any:")]
        Item,
        Author,
        Body,
        CustomProperties,
        DataSets,
        DataSources,
        Description,
        ReportParameters,
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class StringLocIDType
    {
        [XmlText]
        public string Value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class LocIDStringWithDataTypeAttribute
    {
        /// <summary>
        /// With no DataTypeSpecified companion, this attribute is always written; when it is never
        /// set it is Boolean, the enum's first value.
        /// </summary>
        [XmlAttribute]
        public StringWithDataTypeAttributeDataType DataType { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class StringWithDataTypeAttribute
    {
        [XmlAttribute]
        public StringWithDataTypeAttributeDataType DataType { get; set; }

        /// <summary>
        /// By XmlSerializer's Specified convention, DataType is written only when this is true, and
        /// it is set on reading when the attribute is present. The filter values built in
        /// DataSetType leave it false, so they carry no DataType.
        /// </summary>
        [XmlIgnore]
        public bool DataTypeSpecified { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    /// <summary>
    /// Written by name, e.g. DataType="Integer".
    /// </summary>
    [XmlType(Namespace = Rdl.Ns)]
    public enum StringWithDataTypeAttributeDataType
    {
        Boolean,
        DateTime,
        Integer,
        Float,
        String,
    }

    #region Data sources and data sets

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class DataSourcesType
    {
        [XmlElement("DataSource")]
        public DataSourceType[] DataSource { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class DataSourceType
    {
        /// <summary>
        /// A null value leaves the element out of the output; EditConnectionProperties replaces it
        /// as a whole.
        /// </summary>
        public ConnectionPropertiesType ConnectionProperties { get; set; }

        /// <summary>
        /// The data source's other children, kept as they were read.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Points the data source at the given connection; the report then connects on its own
        /// (no shared data source).
        /// </summary>
        public void EditConnectionProperties(string connectString, string dataProvider, bool integratedSecurity)
        {
            // A new object each time, so nothing from the previous connection properties remains;
            // Any and Name are left untouched.
            ConnectionProperties = new ConnectionPropertiesType() { DataProvider = dataProvider, ConnectString = connectString, IntegratedSecurity = integratedSecurity };
        }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ConnectionPropertiesType
    {
        public string DataProvider { get; set; }
        public string ConnectString { get; set; }
        /// <summary>
        /// A bool has no Specified companion here, so it is always written, as true or false.
        /// </summary>
        public bool IntegratedSecurity { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class DataSetsType
    {
        [XmlElement("DataSet")]
        public DataSetType[] DataSet { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class DataSetType
    {
        /// <summary>
        /// The name of the data source in the report templates.
        /// </summary>
        private const string DataSourceName = "FenreVan";

        /// <summary>
        /// No choice identifier is needed, because Fields, Query and Filters each have their own
        /// type; the constructor adds them in that order, which is the order they are written in.
        /// </summary>
        [XmlElement("Fields", typeof(FieldsType))]
        [XmlElement("Query", typeof(QueryType))]
        [XmlElement("Filters", typeof(FiltersType))]
        public object[] Items { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Parameterless constructor for XmlSerializer, which creates the object and then fills its
        /// members from the document.
        /// </summary>
        public DataSetType()
        {
        }

        /// <summary>
        /// Items are Fields, Query and, only when there are filters, Filters. The fields are the
        /// report's, chart and filter variables (each once); the query's command text is left
        /// empty for the caller. A filter entry is [parameter name, variable, operator, default,
        /// visible] and compares the field with its parameter; each plain parameter entry
        /// [name, variable, default, visible] becomes the query parameter @variable.
        /// </summary>
        public DataSetType(string name, bool withTypeNames, Dictionary<CTVariable, int> variables, Dictionary<CTVariable, int> charts,
            List<string[]> filters, List<string[]> parameters)
        {
            // variables, filters and parameters are used without a null check; only charts may be
            // null.
            Name = name;

            List<FieldType> fields = new List<FieldType>();
            // Report variables come before chart variables, so a variable in both keeps its report
            // position. Duplicates are found by name, not by reference.
            List<CTVariable> used = new List<CTVariable>(variables.Keys);
            if (charts != null)
                used.AddRange(charts.Keys);
            foreach (CTVariable v in used)
            {
                if (fields.Exists(f => f.Name == v.Name))
                    continue;
                // rd:TypeName is set only when withTypeNames is true; a null TypeName leaves the
                // element out.
                fields.Add(new FieldType() { Name = v.Name, DataField = v.Name, TypeName = withTypeNames ? GetTypeName(v) : null });
            }
            // filter[1] is the variable. A filter variable that is not yet a field is added as a
            // String field, so the Fields! expression below refers to an existing field.
            foreach (string[] filter in filters)
            {
                if (!fields.Exists(f => f.Name == filter[1]))
                    fields.Add(new FieldType() { Name = filter[1], DataField = filter[1], TypeName = withTypeNames ? "System.String" : null });
            }

            QueryType query = new QueryType();
            // queryItems and queryNames are built in step. DataSourceName and CommandText are both
            // strings, so only the name list tells them apart; CommandText stays empty.
            List<object> queryItems = new List<object>() { DataSourceName, string.Empty };
            List<ItemsChoiceType1> queryNames = new List<ItemsChoiceType1>() { ItemsChoiceType1.DataSourceName, ItemsChoiceType1.CommandText };
            // Example: entry ["AmountParameter", "Amount", "10", "True"] gives query parameter
            // @Amount with the value =Parameters!AmountParameter.Value. The default and visible
            // positions are not used here.
            if (parameters.Count > 0)
            {
                List<QueryParameterType> queryParameters = new List<QueryParameterType>();
                foreach (string[] parameter in parameters)
                    queryParameters.Add(new QueryParameterType() { Name = "@" + parameter[1], Value = "=Parameters!" + parameter[0] + ".Value" });
                queryItems.Add(new QueryParametersType() { QueryParameter = queryParameters.ToArray() });
                queryNames.Add(ItemsChoiceType1.QueryParameters);
            }
            query.Items = queryItems.ToArray();
            query.ItemsElementName = queryNames.ToArray();

            List<object> items = new List<object>() { new FieldsType() { Field = fields.ToArray() }, query };
            // With no filters, the Filters element is not added at all, so Items holds just Fields
            // and Query.
            if (filters.Count > 0)
            {
                List<FilterType> filterList = new List<FilterType>();
                foreach (string[] filter in filters)
                {
                    // Example: entry ["CityParameter", "City", "LIKE", "", "True"] gives
                    // FilterExpression =Fields!City.Value, Operator Like and one FilterValue
                    // =Parameters!CityParameter.Value. The order of the Items is the order the
                    // elements are written in.
                    filterList.Add(new FilterType()
                    {
                        Items = new object[] {
                            "=Fields!" + filter[1] + ".Value",
                            GetOperator(filter[2]),
                            new FilterValuesType() { FilterValue = new StringWithDataTypeAttribute[] { new StringWithDataTypeAttribute() { Value = "=Parameters!" + filter[0] + ".Value" } } } }
                    });
                }
                items.Add(new FiltersType() { Filter = filterList.ToArray() });
            }
            Items = items.ToArray();
        }

        /// <summary>
        /// The SQL operators offered by the filters step; anything else compares for equality.
        /// </summary>
        private static FilterTypeOperator GetOperator(string op)
        {
            // Matches the exact text, e.g. "<>" gives NotEqual; "=", null or any other text gives
            // Equal.
            switch (op)
            {
                case "LIKE": return FilterTypeOperator.Like;
                case ">": return FilterTypeOperator.GreaterThan;
                case ">=": return FilterTypeOperator.GreaterThanOrEqual;
                case "<": return FilterTypeOperator.LessThan;
                case "<=": return FilterTypeOperator.LessThanOrEqual;
                case "<>": return FilterTypeOperator.NotEqual;
                default: return FilterTypeOperator.Equal;
            }
        }

        /// <summary>
        /// Gives the .NET type name written as rd:TypeName; DecimalNumber becomes System.Double,
        /// and every type not listed becomes System.String.
        /// </summary>
        private static string GetTypeName(CTVariable v)
        {
            switch ((CTVariable.VarType)v.VariableType)
            {
                case CTVariable.VarType.Integer: return "System.Int32";
                case CTVariable.VarType.DecimalNumber: return "System.Double";
                case CTVariable.VarType.DateTime: return "System.DateTime";
                default: return "System.String";
            }
        }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class FieldsType
    {
        [XmlElement("Field")]
        public FieldType[] Field { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class FieldType
    {
        public string DataField { get; set; }

        /// <summary>
        /// Written in the designer namespace as rd:TypeName.
        /// </summary>
        [XmlElement(Namespace = Rdl.DesignerNs)]
        public string TypeName { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class QueryType
    {
        /// <summary>
        /// CommandText and DataSourceName are both strings, so ItemsElementName decides which name
        /// each entry is written as.
        /// </summary>
        [XmlElement("CommandText", typeof(string))]
        [XmlElement("DataSourceName", typeof(string))]
        [XmlElement("QueryParameters", typeof(QueryParametersType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// Same length and order as Items.
        /// </summary>
        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType1[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Rdl.Ns, IncludeInSchema = false)]
    public enum ItemsChoiceType1
    {
        CommandText,
        DataSourceName,
        QueryParameters,
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class QueryParametersType
    {
        [XmlElement("QueryParameter")]
        public QueryParameterType[] QueryParameter { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class QueryParameterType
    {
        /// <summary>
        /// A report expression, e.g. =Parameters!AmountParameter.Value, as built by DataSetType.
        /// </summary>
        public string Value { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class FiltersType
    {
        [XmlElement("Filter")]
        public FilterType[] Filter { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class FilterType
    {
        /// <summary>
        /// No choice identifier: the expression string, the operator enum and the values object
        /// differ by type. The order of the Items is the order written.
        /// </summary>
        [XmlElement("FilterExpression", typeof(string))]
        [XmlElement("Operator", typeof(FilterTypeOperator))]
        [XmlElement("FilterValues", typeof(FilterValuesType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Rdl.Ns)]
    public enum FilterTypeOperator
    {
        /// <summary>
        /// Written by name, e.g. GreaterThanOrEqual.
        /// </summary>
        Equal,
        Like,
        NotEqual,
        GreaterThan,
        GreaterThanOrEqual,
        LessThan,
        LessThanOrEqual,
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class FilterValuesType
    {
        [XmlElement("FilterValue")]
        public StringWithDataTypeAttribute[] FilterValue { get; set; }
    }

    #endregion

    #region Report parameters and custom properties

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ReportParametersType
    {
        [XmlElement("ReportParameter")]
        public ReportParameterType[] ReportParameter { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ReportParameterType
    {
        /// <summary>
        /// The four elements differ by type, yet their names are still taken from ItemsElementName,
        /// which must match Items index by index.
        /// </summary>
        [XmlElement("DataType", typeof(ReportParameterTypeDataType))]
        [XmlElement("DefaultValue", typeof(DefaultValueType))]
        [XmlElement("Hidden", typeof(bool))]
        [XmlElement("Prompt", typeof(StringLocIDType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType75[] ItemsElementName { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }

    [XmlType(Namespace = Rdl.Ns, IncludeInSchema = false)]
    public enum ItemsChoiceType75
    {
        DataType,
        DefaultValue,
        Hidden,
        Prompt,
    }

    [XmlType(Namespace = Rdl.Ns)]
    public enum ReportParameterTypeDataType
    {
        Boolean,
        DateTime,
        Integer,
        Float,
        String,
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class DefaultValueType
    {
        /// <summary>
        /// The default is given as a list of values.
        /// </summary>
        [XmlElement("Values", typeof(ValuesType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ValuesType
    {
        /// <summary>
        /// IsNullable: a null entry is written as an element with xsi:nil="true", so it keeps its
        /// place in the list.
        /// </summary>
        [XmlElement("Value", IsNullable = true)]
        public string[] Value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class CustomPropertiesType
    {
        [XmlElement("CustomProperty")]
        public CustomPropertyType[] CustomProperty { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class CustomPropertyType
    {
        /// <summary>
        /// Name and Value are both strings, so ItemsElementName names each entry, e.g. [Name,
        /// Value] for one property.
        /// </summary>
        [XmlElement("Name", typeof(string))]
        [XmlElement("Value", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType8[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Rdl.Ns, IncludeInSchema = false)]
    public enum ItemsChoiceType8
    {
        Name,
        Value,
    }

    #endregion

    #region Body, text boxes

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class BodyType
    {
        /// <summary>
        /// No choice identifier: ReportItems, the string Height and caught XmlElement entries each
        /// have their own type.
        /// </summary>
        [XmlAnyElement]
        [XmlElement("ReportItems", typeof(ReportItemsType))]
        [XmlElement("Height", typeof(string))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ReportItemsType
    {
        /// <summary>
        /// Only charts, tablixes and text boxes are read into typed objects; any other report item
        /// stays an XmlElement and is written back unchanged.
        /// </summary>
        [XmlAnyElement]
        [XmlElement("Chart", typeof(ChartType))]
        [XmlElement("Tablix", typeof(TablixType))]
        [XmlElement("Textbox", typeof(TextboxType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class TextboxType
    {
        /// <summary>
        /// Only Paragraphs is typed; the text box's other elements pass through as XmlElement
        /// entries.
        /// </summary>
        [XmlAnyElement]
        [XmlElement("Paragraphs", typeof(ParagraphsType))]
        public object[] Items { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ParagraphsType
    {
        [XmlElement("Paragraph")]
        public ParagraphType[] Paragraph { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ParagraphType
    {
        [XmlAnyElement]
        [XmlElement("TextRuns", typeof(TextRunsType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class TextRunsType
    {
        [XmlElement("TextRun")]
        public TextRunType[] TextRun { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class TextRunType
    {
        /// <summary>
        /// The text run's Value is typed; its other elements pass through.
        /// </summary>
        [XmlAnyElement]
        [XmlElement("Value", typeof(LocIDStringWithDataTypeAttribute))]
        public object[] Items { get; set; }
    }

    #endregion

    #region Tablix

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class TablixType
    {
        /// <summary>
        /// TablixColumnHierarchy and TablixRowHierarchy share TablixHierarchyType, so
        /// ItemsElementName decides which of the two each entry is written as.
        /// </summary>
        [XmlAnyElement]
        [XmlElement("TablixBody", typeof(TablixBodyType))]
        [XmlElement("TablixColumnHierarchy", typeof(TablixHierarchyType))]
        [XmlElement("TablixRowHierarchy", typeof(TablixHierarchyType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType70[] ItemsElementName { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }

    [XmlType(Namespace = Rdl.Ns, IncludeInSchema = false)]
    public enum ItemsChoiceType70
    {
        /// <summary>
        /// Choice value for the caught XmlElement entries.
        /// </summary>
        [XmlEnum("##any:")]
        Item,
        TablixBody,
        TablixColumnHierarchy,
        TablixRowHierarchy,
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class TablixBodyType
    {
        /// <summary>
        /// Columns and rows differ by type, so there is no choice identifier.
        /// </summary>
        [XmlElement("TablixColumns", typeof(TablixColumnsType))]
        [XmlElement("TablixRows", typeof(TablixRowsType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class TablixColumnsType
    {
        [XmlElement("TablixColumn", typeof(TablixColumnType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class TablixColumnType
    {
        /// <summary>
        /// Only one element name is possible, so the width string needs no choice identifier.
        /// </summary>
        [XmlElement("Width", typeof(string))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class TablixRowsType
    {
        [XmlElement("TablixRow", typeof(TablixRowType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class TablixRowType
    {
        /// <summary>
        /// The string entries are Height; the cells come as TablixCells.
        /// </summary>
        [XmlElement("Height", typeof(string))]
        [XmlElement("TablixCells", typeof(TablixCellsType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class TablixCellsType
    {
        [XmlElement("TablixCell", typeof(TablixCellType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class TablixCellType
    {
        [XmlAnyElement]
        [XmlElement("CellContents", typeof(CellContentsType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class CellContentsType
    {
        [XmlAnyElement]
        [XmlElement("Textbox", typeof(TextboxType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class TablixHierarchyType
    {
        /// <summary>
        /// A member can hold its own TablixMembers, so nested groups are written as members within
        /// members.
        /// </summary>
        [XmlElement("TablixMembers", typeof(TablixMembersType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class TablixMembersType
    {
        [XmlElement("TablixMember")]
        public TablixMemberType[] TablixMember { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class TablixMemberType
    {
        /// <summary>
        /// The six element types all differ, but the names are still taken from ItemsElementName at
        /// the same index.
        /// </summary>
        [XmlElement("Group", typeof(GroupType))]
        [XmlElement("KeepWithGroup", typeof(TablixMemberTypeKeepWithGroup))]
        [XmlElement("SortExpressions", typeof(SortExpressionsType))]
        [XmlElement("TablixHeader", typeof(TablixHeaderType))]
        [XmlElement("TablixMembers", typeof(TablixMembersType))]
        [XmlElement("Visibility", typeof(VisibilityType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// Same length and order as Items.
        /// </summary>
        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType72[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Rdl.Ns, IncludeInSchema = false)]
    public enum ItemsChoiceType72
    {
        Group,
        KeepWithGroup,
        SortExpressions,
        TablixHeader,
        TablixMembers,
        Visibility,
    }

    [XmlType(Namespace = Rdl.Ns)]
    public enum TablixMemberTypeKeepWithGroup
    {
        /// <summary>
        /// Written by name, e.g. After.
        /// </summary>
        None,
        Before,
        After,
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class TablixHeaderType
    {
        /// <summary>
        /// A header's Size string and its CellContents; they differ by type.
        /// </summary>
        [XmlElement("Size", typeof(string))]
        [XmlElement("CellContents", typeof(CellContentsType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class GroupType
    {
        /// <summary>
        /// Only GroupExpressions is typed; the group's other elements pass through.
        /// </summary>
        [XmlAnyElement]
        [XmlElement("GroupExpressions", typeof(GroupExpressionsType))]
        public object[] Items { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class GroupExpressionsType
    {
        /// <summary>
        /// One expression string per GroupExpression element.
        /// </summary>
        [XmlElement("GroupExpression")]
        public string[] GroupExpression { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class SortExpressionsType
    {
        [XmlElement("SortExpression")]
        public SortExpressionType[] SortExpression { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class SortExpressionType
    {
        /// <summary>
        /// Value holds the sort expression as text; other elements pass through.
        /// </summary>
        [XmlAnyElement]
        [XmlElement("Value", typeof(string))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class VisibilityType
    {
        /// <summary>
        /// ToggleItem is kept as a plain string; other visibility elements pass through.
        /// </summary>
        [XmlAnyElement]
        [XmlElement("ToggleItem", typeof(string))]
        public object[] Items { get; set; }
    }

    #endregion

    #region Chart

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartType
    {
        /// <summary>
        /// ChartCategoryHierarchy and ChartSeriesHierarchy share ChartHierarchyType, so each
        /// entry's name comes from ItemsElementName. ZIndex is read and written as an unsigned
        /// number.
        /// </summary>
        [XmlAnyElement]
        [XmlElement("ChartAreas", typeof(ChartAreasType))]
        [XmlElement("ChartCategoryHierarchy", typeof(ChartHierarchyType))]
        [XmlElement("ChartData", typeof(ChartDataType))]
        [XmlElement("ChartSeriesHierarchy", typeof(ChartHierarchyType))]
        [XmlElement("ChartTitles", typeof(ChartTitlesType))]
        [XmlElement("Top", typeof(string))]
        [XmlElement("ZIndex", typeof(uint))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// Same length and order as Items.
        /// </summary>
        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType26[] ItemsElementName { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }

    [XmlType(Namespace = Rdl.Ns, IncludeInSchema = false)]
    public enum ItemsChoiceType26
    {
        [XmlEnum("##any:")]
        Item,
        ChartAreas,
        ChartCategoryHierarchy,
        ChartData,
        ChartSeriesHierarchy,
        ChartTitles,
        Top,
        ZIndex,
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartHierarchyType
    {
        [XmlAnyElement]
        [XmlElement("ChartMembers", typeof(ChartMembersType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartMembersType
    {
        [XmlElement("ChartMember")]
        public ChartMemberType[] ChartMember { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartMemberType
    {
        /// <summary>
        /// Group, Label and SortExpressions differ by type, so there is no choice identifier.
        /// </summary>
        [XmlAnyElement]
        [XmlElement("Group", typeof(GroupType))]
        [XmlElement("Label", typeof(StringLocIDType))]
        [XmlElement("SortExpressions", typeof(SortExpressionsType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartDataType
    {
        [XmlElement("ChartSeriesCollection", typeof(ChartSeriesCollectionType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartSeriesCollectionType
    {
        [XmlElement("ChartSeries")]
        public ChartSeriesType[] ChartSeries { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartSeriesType
    {
        /// <summary>
        /// Subtype and Type are both strings, which is why this type carries a choice identifier.
        /// </summary>
        [XmlAnyElement]
        [XmlElement("ChartDataPoints", typeof(ChartDataPointsType))]
        [XmlElement("Subtype", typeof(string))]
        [XmlElement("Type", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// Same length and order as Items.
        /// </summary>
        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType25[] ItemsElementName { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }

    [XmlType(Namespace = Rdl.Ns, IncludeInSchema = false)]
    public enum ItemsChoiceType25
    {
        [XmlEnum("##any:")]
        Item,
        ChartDataPoints,
        Subtype,
        Type,
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartDataPointsType
    {
        [XmlElement("ChartDataPoint")]
        public ChartDataPointType[] ChartDataPoint { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartDataPointType
    {
        [XmlAnyElement]
        [XmlElement("ChartDataPointValues", typeof(ChartDataPointValuesType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartDataPointValuesType
    {
        /// <summary>
        /// Y holds a data point's value as an expression string.
        /// </summary>
        [XmlAnyElement]
        [XmlElement("Y", typeof(string))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartAreasType
    {
        [XmlElement("ChartArea")]
        public ChartAreaType[] ChartArea { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartAreaType
    {
        /// <summary>
        /// Category axes, value axes and 3D properties are typed; the chart area's other elements
        /// pass through.
        /// </summary>
        [XmlAnyElement]
        [XmlElement("ChartCategoryAxes", typeof(ChartCategoryAxesType))]
        [XmlElement("ChartThreeDProperties", typeof(ChartThreeDPropertiesType))]
        [XmlElement("ChartValueAxes", typeof(ChartValueAxesType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType35[] ItemsElementName { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }

    [XmlType(Namespace = Rdl.Ns, IncludeInSchema = false)]
    public enum ItemsChoiceType35
    {
        [XmlEnum("##any:")]
        Item,
        ChartCategoryAxes,
        ChartThreeDProperties,
        ChartValueAxes,
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartCategoryAxesType
    {
        /// <summary>
        /// Same shape as ChartValueAxesType; only the enclosing element tells category axes from
        /// value axes.
        /// </summary>
        [XmlElement("ChartAxis", typeof(ChartAxisType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartValueAxesType
    {
        [XmlElement("ChartAxis", typeof(ChartAxisType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartAxisType
    {
        [XmlAnyElement]
        [XmlElement("ChartAxisTitle", typeof(ChartAxisTitleType))]
        public object[] Items { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartAxisTitleType
    {
        [XmlAnyElement]
        [XmlElement("Caption", typeof(StringLocIDType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartThreeDPropertiesType
    {
        /// <summary>
        /// Enabled is kept as text rather than bool, so whatever the document holds is written back
        /// as it was.
        /// </summary>
        [XmlAnyElement]
        [XmlElement("Enabled", typeof(string))]
        public object[] Items { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartTitlesType
    {
        [XmlElement("ChartTitle")]
        public ChartTitleType[] ChartTitle { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Rdl.Ns)]
    public class ChartTitleType
    {
        /// <summary>
        /// Only the caption is typed; the title's other elements pass through.
        /// </summary>
        [XmlAnyElement]
        [XmlElement("Caption", typeof(StringLocIDType))]
        public object[] Items { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }

    #endregion
}
