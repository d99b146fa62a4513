using UnityEngine;
using System.Xml.Serialization;
using System;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class LevelDataList {
    
    private LevelDataListLevelData[] levelDataField;

    public LevelDataList()
    {

    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("LevelData", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public LevelDataListLevelData[] LevelData
    {
        get
        {
            return this.levelDataField;
        }
        set
        {
            this.levelDataField = value;
        }
    }

    public TaskStats[] GetLevelUp(int level)
    {
        if (level >= GlobeData.MaxLevel)
        {
            return null;
        }
        TaskStats[] stats = new TaskStats[3];
        stats[0] = GetArry((ETask)int.Parse(LevelData[level].upgradeCon1), LevelData[level].con1Para1, LevelData[level].con1Para2, LevelData[level].con1Para3);
        stats[1] = GetArry((ETask)int.Parse(LevelData[level].upgradeCon2), LevelData[level].con2Para1, LevelData[level].con2Para2, LevelData[level].con2Para3);
        stats[2] = GetArry((ETask)int.Parse(LevelData[level].upgradeCon3), LevelData[level].con3Para1, LevelData[level].con3Para2, LevelData[level].con3Para3);
        return stats;
    }

    private TaskStats GetArry(ETask levelUp, string num0, string num1, string num2)
    {
        TaskStats stats = new TaskStats();
        stats.task = levelUp;
        switch (levelUp)
        {
            case ETask.Behavior:
                stats.statsNum = int.Parse(num0);
                if (num1 == null)
                    stats.num1 = -1;
                else
                    stats.num1 = int.Parse(num1);
                if (num2 == null)
                    stats.num2 = -1;
                else
                    stats.num2 = int.Parse(num2);
                break;
            case ETask.BehaviorGame:
                stats.statsNum = int.Parse(num1);
                if (num0 == null)
                    stats.num1 = -1;
                else
                    stats.num1 = int.Parse(num0);
                if (num2 == null)
                    stats.num2 = -1;
                else
                    stats.num2 = int.Parse(num2);
                break;
            case ETask.Scores:
                stats.statsNum = int.Parse(num0);
                if (num1 == null)
                    stats.num1 = -1;
                else
                    stats.num1 = int.Parse(num1);
                if (num2 == null)
                    stats.num2 = -1;
                else
                    stats.num2 = int.Parse(num2);
                break;
            case ETask.ScoresByBehavior:
                stats.statsNum = int.Parse(num1);
                if (num0 == null)
                    stats.num1 = -1;
                else
                    stats.num1 = int.Parse(num0);
                if (num2 == null)
                    stats.num2 = -1;
                else
                    stats.num2 = int.Parse(num2);
                break;
            case ETask.ScoresPerGame:
                stats.statsNum = int.Parse(num0);
                if (num1 == null)
                    stats.num1 = -1;
                else
                    stats.num1 = int.Parse(num1);
                if (num2 == null)
                    stats.num2 = -1;
                else
                    stats.num2 = int.Parse(num2);
                break;
            case ETask.ScoreInChallenge:
                stats.statsNum = int.Parse(num0);
                if (num1 == null)
                    stats.num1 = -1;
                else
                    stats.num1 = int.Parse(num1);
                if (num2 == null)
                    stats.num2 = -1;
                else
                    stats.num2 = int.Parse(num2);
                break;
            case ETask.BehaviorIn2Strike:
                stats.statsNum = int.Parse(num0);
                if (num1 == null)
                    stats.num1 = -1;
                else
                    stats.num1 = int.Parse(num1);
                if (num2 == null)
                    stats.num2 = -1;
                else
                    stats.num2 = int.Parse(num2);
                break;
            case ETask.PitchesStrikeOut:
                stats.statsNum = int.Parse(num0);
                if (num1 == null)
                    stats.num1 = -1;
                else
                    stats.num1 = int.Parse(num1);
                if (num2 == null)
                    stats.num2 = -1;
                else
                    stats.num2 = int.Parse(num2);
                break;
            case ETask.HitStreakInChallenge:
                stats.statsNum = int.Parse(num0);
                if (num1 == null)
                    stats.num1 = -1;
                else
                    stats.num1 = int.Parse(num1);
                if (num2 == null)
                    stats.num2 = -1;
                else
                    stats.num2 = int.Parse(num2);
                break;
            case ETask.BehaviorInFallOut:
                stats.statsNum = int.Parse(num0);
                if (num1 == null)
                    stats.num1 = -1;
                else
                    stats.num1 = int.Parse(num1);
                if (num2 == null)
                    stats.num2 = -1;
                else
                    stats.num2 = int.Parse(num2);
                break;
            case ETask.StrikeOutInBasesLoaded:
                stats.statsNum = int.Parse(num0);
                if (num1 == null)
                    stats.num1 = -1;
                else
                    stats.num1 = int.Parse(num1);
                if (num2 == null)
                    stats.num2 = -1;
                else
                    stats.num2 = int.Parse(num2);
                break;
            case ETask.Shutout:
                break;
            case ETask.RegluarSeason:
                break;
            case ETask.SeasonFianl:
                break;
            case ETask.WinGame:
                stats.statsNum = int.Parse(num0);
                if (num1 == null)
                    stats.num1 = -1;
                else
                    stats.num1 = int.Parse(num1);
                if (num2 == null)
                    stats.num2 = -1;
                else
                    stats.num2 = int.Parse(num2);
                break;
            case ETask.ShutoutAndScores:
                stats.statsNum = int.Parse(num0);
                if (num1 == null)
                    stats.num1 = -1;
                else
                    stats.num1 = int.Parse(num1);
                if (num2 == null)
                    stats.num2 = -1;
                else
                    stats.num2 = int.Parse(num2);
                break;
            case ETask.SeasonRank:
                stats.statsNum = int.Parse(num0);
                if (num1 == null)
                    stats.num1 = -1;
                else
                    stats.num1 = int.Parse(num1);
                if (num2 == null)
                    stats.num2 = -1;
                else
                    stats.num2 = int.Parse(num2);
                break;
            case ETask.Draft:
                stats.statsNum = int.Parse(num0);
                if (num1 == null)
                    stats.num1 = -1;
                else
                    stats.num1 = int.Parse(num1);
                if (num2 == null)
                    stats.num2 = -1;
                else
                    stats.num2 = int.Parse(num2);
                break;
            case ETask.CupRound:
                stats.statsNum = int.Parse(num0);
                if (num1 == null)
                    stats.num1 = -1;
                else
                    stats.num1 = int.Parse(num1);
                if (num2 == null)
                    stats.num2 = -1;
                else
                    stats.num2 = int.Parse(num2);
                break;
        }
        return stats;
    }

    public string GetInfo(int level, int num)
    {
        if (num == 1)
        {
            return LevelData[level].upgradeCon1Des;
        }
        else if (num == 2)
        {
            return LevelData[level].upgradeCon2Des;
        }
        else
        {
            return LevelData[level].upgradeCon3Des;
        }
    }

    public int GetType(int level)
    {
        return int.Parse(LevelData[level].reward1Type);
    }

    public int GetId(int level)
    {
        if (LevelData[level].reward1ID == null)
        {
            return 0;
        }
        return int.Parse(LevelData[level].reward1ID);
    }

    public int GetNum(int level)
    {
        if (LevelData[level].reward1Count == null)
        {
            return 0;
        }
        return int.Parse(LevelData[level].reward1Count);
    }

    public int GetTotalNumofLevelUp(int level, int id)
    {
        if (id == 0)
        {
            return GetTotalNumofLevelUp((ETask)int.Parse(LevelData[level].upgradeCon1),
                LevelData[level].con1Para1, LevelData[level].con1Para2, LevelData[level].con1Para3);
        }
        else if (id == 1)
        {
            return GetTotalNumofLevelUp((ETask)int.Parse(LevelData[level].upgradeCon2),
                LevelData[level].con2Para1, LevelData[level].con2Para2, LevelData[level].con2Para3);
        }
        else
        {
            return GetTotalNumofLevelUp((ETask)int.Parse(LevelData[level].upgradeCon3),
                LevelData[level].con3Para1, LevelData[level].con3Para2, LevelData[level].con3Para3);
        }
    }

    private int GetTotalNumofLevelUp(ETask task, string num0, string num1, string num2)
    {
        switch (task)
        {
            case ETask.Behavior:
                return int.Parse(num0);
            case ETask.BehaviorGame:
                return 1;
            case ETask.Scores:
                return int.Parse(num0);
            case ETask.ScoresByBehavior:
                return int.Parse(num1);
            case ETask.ScoresPerGame:
                return 1;
            case ETask.ScoreInChallenge:
                return 1;
            case ETask.BehaviorIn2Strike:
                return int.Parse(num0);
            case ETask.PitchesStrikeOut:
                return 1;
            case ETask.HitStreakInChallenge:
                return 1;
            case ETask.BehaviorInFallOut:
                return int.Parse(num0);
            case ETask.StrikeOutInBasesLoaded:
                return int.Parse(num0);
            case ETask.Shutout:
                return 1;
            case ETask.RegluarSeason:
                return 1;
            case ETask.SeasonFianl:
                return 1;
            case ETask.WinGame:
                return int.Parse(num0);
            case ETask.ShutoutAndScores:
                return 1;
            case ETask.SeasonRank:
                return 1;
            case ETask.Draft:
                return int.Parse(num0);
            case ETask.CupRound:
                return 1;
            default:
                return 1;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class LevelDataListLevelData {
    
    private string idField;
    
    private string levelField;
    
    private string upgradeCon1DesField;
    
    private string upgradeCon1Field;
    
    private string con1Para1Field;
    
    private string con1Para2Field;
    
    private string con1Para3Field;
    
    private string upgradeCon2DesField;
    
    private string upgradeCon2Field;
    
    private string con2Para1Field;
    
    private string con2Para2Field;
    
    private string con2Para3Field;
    
    private string upgradeCon3DesField;
    
    private string upgradeCon3Field;
    
    private string con3Para1Field;
    
    private string con3Para2Field;
    
    private string con3Para3Field;
    
    private string reward1Field;
    
    private string reward1TypeField;
    
    private string reward1IDField;
    
    private string reward1CountField;
    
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
    public string level {
        get {
            return this.levelField;
        }
        set {
            this.levelField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string upgradeCon1Des {
        get {
            return this.upgradeCon1DesField;
        }
        set {
            this.upgradeCon1DesField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string upgradeCon1 {
        get {
            return this.upgradeCon1Field;
        }
        set {
            this.upgradeCon1Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string con1Para1 {
        get {
            return this.con1Para1Field;
        }
        set {
            this.con1Para1Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string con1Para2 {
        get {
            return this.con1Para2Field;
        }
        set {
            this.con1Para2Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string con1Para3 {
        get {
            return this.con1Para3Field;
        }
        set {
            this.con1Para3Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string upgradeCon2Des {
        get {
            return this.upgradeCon2DesField;
        }
        set {
            this.upgradeCon2DesField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string upgradeCon2 {
        get {
            return this.upgradeCon2Field;
        }
        set {
            this.upgradeCon2Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string con2Para1 {
        get {
            return this.con2Para1Field;
        }
        set {
            this.con2Para1Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string con2Para2 {
        get {
            return this.con2Para2Field;
        }
        set {
            this.con2Para2Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string con2Para3 {
        get {
            return this.con2Para3Field;
        }
        set {
            this.con2Para3Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string upgradeCon3Des {
        get {
            return this.upgradeCon3DesField;
        }
        set {
            this.upgradeCon3DesField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string upgradeCon3 {
        get {
            return this.upgradeCon3Field;
        }
        set {
            this.upgradeCon3Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string con3Para1 {
        get {
            return this.con3Para1Field;
        }
        set {
            this.con3Para1Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string con3Para2 {
        get {
            return this.con3Para2Field;
        }
        set {
            this.con3Para2Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string con3Para3 {
        get {
            return this.con3Para3Field;
        }
        set {
            this.con3Para3Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string reward1 {
        get {
            return this.reward1Field;
        }
        set {
            this.reward1Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string reward1Type {
        get {
            return this.reward1TypeField;
        }
        set {
            this.reward1TypeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string reward1ID {
        get {
            return this.reward1IDField;
        }
        set {
            this.reward1IDField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string reward1Count {
        get {
            return this.reward1CountField;
        }
        set {
            this.reward1CountField = value;
        }
    }
}
