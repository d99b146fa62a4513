using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public class SuppliesDataList {
    
    private SuppliesDataListSuppliesData[] suppliesDataField;
    
    [System.Xml.Serialization.XmlElementAttribute("SuppliesData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public SuppliesDataListSuppliesData[] SuppliesData {
        get {
            return this.suppliesDataField;
        }
        set {
            this.suppliesDataField = value;
        }
    }

    public string GetName(int id)
    {        
        return SuppliesData[id - 1].name;
    }

    public string GetInfo(int id)
    {
        return SuppliesData[id - 1].description;
    }

    public int GetPrice1(int id)
    {
        return int.Parse(SuppliesData[id - 1].singleprice);
    }

    public int GetPrice2(int id)
    {
        return int.Parse(SuppliesData[id - 1].tripleprice);
    }

    public int GetPrice3(int id)
    {
        return int.Parse(SuppliesData[id - 1].tenprice);
    }
}    
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class SuppliesDataListSuppliesData {
        
        private string idField;
        
        private string nameField;
        
        private string descriptionField;
        
        private string singlePriceTypeField;
        
        private string singlepriceField;
        
        private string triplePriceTypeField;
        
        private string triplepriceField;
        
        private string tenPriceTypeField;
        
        private string tenpriceField;
        
        private string artIDField;
        
        private string remarkField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string singlePriceType {
            get {
                return this.singlePriceTypeField;
            }
            set {
                this.singlePriceTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string singleprice {
            get {
                return this.singlepriceField;
            }
            set {
                this.singlepriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string triplePriceType {
            get {
                return this.triplePriceTypeField;
            }
            set {
                this.triplePriceTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string tripleprice {
            get {
                return this.triplepriceField;
            }
            set {
                this.triplepriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string tenPriceType {
            get {
                return this.tenPriceTypeField;
            }
            set {
                this.tenPriceTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string tenprice {
            get {
                return this.tenpriceField;
            }
            set {
                this.tenpriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string artID {
            get {
                return this.artIDField;
            }
            set {
                this.artIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
            }
        }
    }
