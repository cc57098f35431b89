namespace FenreVan.Data
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Collections.Generic;

    [Serializable()]
    [DesignerCategoryAttribute("code")]
    [XmlType("Response", AnonymousType = false)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class Response
    {
        [XmlAttribute("Var")]
        public string VariableID {
            get {
                return this.variableIDField;
            }
            set {
                this.variableIDField = value;
            }
        }

        private string variableIDField = "";

        [XmlIgnore]
        public int? SubVariableID
        {
            get
            {
                return this.subVariableID;
            }
            set
            {
                this.subVariableID = value;
            }
        }

        private int? subVariableID;

        [XmlAttribute("SubVar")]
        public int SubVariableID_XmlSerialize
        {
            get
            {
                if ((this.subVariableID == null))
                    return int.MinValue;

                return this.subVariableID.Value;
            }
            set
            {
                this.subVariableID = value;
            }
        }

        public bool ShouldSerializeSubVariableID_XmlSerialize()
        {
            return this.subVariableID != null;
        }

        [XmlText()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                if (this.Type == (int)FenreVan.Project.CTVariable.VarType.DateTime && !string.IsNullOrEmpty(value)) {
                    DateTime date;
                    if (DateTime.TryParse(value, out date))
                        value = date.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
                }

                this.valueField = value;
            }
        }

        private string valueField = "";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Type {
            get {
                return this.valueType;
            }
            set {
                this.valueType = value;
            }
        }

        private int valueType;

        [XmlIgnore]
        public List<string> Dependencies {
            get {
                return this.dependencies;
            }
            set {
                this.dependencies = value;
            }
        }

        private List<string> dependencies = new List<string>();
    }
}
