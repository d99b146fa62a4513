using UnityEngine;
using System.Xml.Serialization;
using System;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class AchievementDataListAchievementData {
    
    private string idField;
    
    private string achiTypeField;
    
    private string achiDesField;

    private string levelCon1Field;

    private string level1ConParaField;

    private string level1RewardTypeField;

    private string level1RewardField;

    private string levelCon2Field;

    private string level2ConParaField;

    private string level2RewardTypeField;

    private string level2RewardField;

    private string levelCon3Field;

    private string level3ConParaField;

    private string level3RewardTypeField;

    private string level3RewardField;
    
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
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string achiType {
        get {
            return this.achiTypeField;
        }
        set {
            this.achiTypeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string achiDes {
        get {
            return this.achiDesField;
        }
        set {
            this.achiDesField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string levelCon1 {
        get {
            return this.levelCon1Field;
        }
        set {
            this.levelCon1Field = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string level1ConPara {
        get {
            return this.level1ConParaField;
        }
        set {
            this.level1ConParaField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string level1RewardType {
        get {
            return this.level1RewardTypeField;
        }
        set {
            this.level1RewardTypeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string level1Reward {
        get {
            return this.level1RewardField;
        }
        set {
            this.level1RewardField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string levelCon2 {
        get {
            return this.levelCon2Field;
        }
        set {
            this.levelCon2Field = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string level2ConPara {
        get {
            return this.level2ConParaField;
        }
        set {
            this.level2ConParaField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string level2RewardType {
        get {
            return this.level2RewardTypeField;
        }
        set {
            this.level2RewardTypeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string level2Reward {
        get {
            return this.level2RewardField;
        }
        set {
            this.level2RewardField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string levelCon3 {
        get {
            return this.levelCon3Field;
        }
        set {
            this.levelCon3Field = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string level3ConPara {
        get {
            return this.level3ConParaField;
        }
        set {
            this.level3ConParaField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string level3RewardType {
        get {
            return this.level3RewardTypeField;
        }
        set {
            this.level3RewardTypeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string level3Reward {
        get {
            return this.level3RewardField;
        }
        set {
            this.level3RewardField = value;
        }
    }
}
