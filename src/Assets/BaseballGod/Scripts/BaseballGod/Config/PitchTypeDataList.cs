using UnityEngine;
using System.Xml.Serialization;
using System;
using System.Globalization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class PitchTypeDataList {
    
    private PitchTypeDataListPitchTypeData[] pitchTypeDataField;

    public PitchTypeDataList()
    {

    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("PitchTypeData", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public PitchTypeDataListPitchTypeData[] PitchTypeData
    {
        get
        {
            return this.pitchTypeDataField;
        }
        set
        {
            this.pitchTypeDataField = value;
        }
    }

    public int GetDiffNum(int id)
    {
        return int.Parse(PitchTypeData[id].pitchDifficulty);
    }

    public float GetTimePct(int id)
    {
        return float.Parse(PitchTypeData[id].timePct, CultureInfo.InvariantCulture);
    }

    public float GetBllNotSwing(int id)
    {
        return float.Parse(PitchTypeData[id].ballNotBatAdd, CultureInfo.InvariantCulture);
    }

    public float GetStrikeSwing(int id)
    {
        return float.Parse(PitchTypeData[id].strikeBatAdd, CultureInfo.InvariantCulture);
    }

    public float GetStrikeContact(int id)
    {
        return float.Parse(PitchTypeData[id].strikeContactAdd, CultureInfo.InvariantCulture);
    }

    public float GetHitGood(int id)
    {
        return float.Parse(PitchTypeData[id].goodBatAdd, CultureInfo.InvariantCulture);
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class PitchTypeDataListPitchTypeData {
    
    private string idField;
    
    private string pitchTypeNameField;
    
    private string pitchDifficultyField;
    
    private string timePctField;
    
    private string ballNotBatAddField;
    
    private string strikeBatAddField;
    
    private string strikeContactAddField;
    
    private string goodBatAddField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string pitchTypeName {
        get {
            return this.pitchTypeNameField;
        }
        set {
            this.pitchTypeNameField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string pitchDifficulty {
        get {
            return this.pitchDifficultyField;
        }
        set {
            this.pitchDifficultyField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string timePct {
        get {
            return this.timePctField;
        }
        set {
            this.timePctField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string ballNotBatAdd {
        get {
            return this.ballNotBatAddField;
        }
        set {
            this.ballNotBatAddField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string strikeBatAdd {
        get {
            return this.strikeBatAddField;
        }
        set {
            this.strikeBatAddField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string strikeContactAdd {
        get {
            return this.strikeContactAddField;
        }
        set {
            this.strikeContactAddField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string goodBatAdd {
        get {
            return this.goodBatAddField;
        }
        set {
            this.goodBatAddField = value;
        }
    }
}
