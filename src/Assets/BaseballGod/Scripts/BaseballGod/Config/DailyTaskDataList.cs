using UnityEngine;
using System.Xml.Serialization;
using System;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class DailyTaskDataList {
    
    private DailyTaskDataListDailyTaskData[] dailyTaskDataField;

    public DailyTaskDataList()
    {

    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("DailyTaskData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public DailyTaskDataListDailyTaskData[] DailyTaskData {
        get {
            return this.dailyTaskDataField;
        }
        set {
            this.dailyTaskDataField = value;
        }
    }

    public string GetName(int id)
    {
        return DailyTaskData[id].TaskName;
    }

    public string GetInfo(int id)
    {
        return DailyTaskData[id].TaskDes;
    }

    public TaskStats GetDailyTask(int id)
    {
        return GetTaskStats((ETask)int.Parse(DailyTaskData[id].TaskType), DailyTaskData[id].TaskPara1, DailyTaskData[id].TaskPara2, DailyTaskData[id].TaskPara3);
    }

    public int GetTotalNumofTask(int id)
    {
        return GetTotalNumofTask((ETask)int.Parse(DailyTaskData[id].TaskType), DailyTaskData[id].TaskPara1, DailyTaskData[id].TaskPara2, DailyTaskData[id].TaskPara3);
    }

    private int GetTotalNumofTask(ETask task, string num0, string num1, string num2)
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

    private TaskStats GetTaskStats(ETask task, string num0, string num1, string num2)
    {
        TaskStats taskStats = new TaskStats();
        taskStats.task = task;
        switch (task)
        {
            case ETask.Behavior:
                taskStats.statsNum = int.Parse(num0);
                if (num1 == null)
                    taskStats.num1 = -1;
                else
                    taskStats.num1 = int.Parse(num1);
                if (num2 == null)
                    taskStats.num2 = -1;
                else
                    taskStats.num2 = int.Parse(num2);
                break;
            case ETask.BehaviorGame:
                taskStats.statsNum = int.Parse(num1);
                if (num0 == null)
                    taskStats.num1 = -1;
                else
                    taskStats.num1 = int.Parse(num0);
                if (num2 == null)
                    taskStats.num2 = -1;
                else
                    taskStats.num2 = int.Parse(num2);
                break;
            case ETask.Scores:
                taskStats.statsNum = int.Parse(num0);
                if (num1 == null)
                    taskStats.num1 = -1;
                else
                    taskStats.num1 = int.Parse(num1);
                if (num2 == null)
                    taskStats.num2 = -1;
                else
                    taskStats.num2 = int.Parse(num2);
                break;
            case ETask.ScoresByBehavior:
                taskStats.statsNum = int.Parse(num1);
                if (num0 == null)
                    taskStats.num1 = -1;
                else
                    taskStats.num1 = int.Parse(num0);
                if (num2 == null)
                    taskStats.num2 = -1;
                else
                    taskStats.num2 = int.Parse(num2);
                break;
            case ETask.ScoresPerGame:
                taskStats.statsNum = int.Parse(num0);
                if (num1 == null)
                    taskStats.num1 = -1;
                else
                    taskStats.num1 = int.Parse(num1);
                if (num2 == null)
                    taskStats.num2 = -1;
                else
                    taskStats.num2 = int.Parse(num2);
                break;
            case ETask.ScoreInChallenge:
                taskStats.statsNum = int.Parse(num0);
                if (num1 == null)
                    taskStats.num1 = -1;
                else
                    taskStats.num1 = int.Parse(num1);
                if (num2 == null)
                    taskStats.num2 = -1;
                else
                    taskStats.num2 = int.Parse(num2);
                break;
            case ETask.BehaviorIn2Strike:
                taskStats.statsNum = int.Parse(num0);
                if (num1 == null)
                    taskStats.num1 = -1;
                else
                    taskStats.num1 = int.Parse(num1);
                if (num2 == null)
                    taskStats.num2 = -1;
                else
                    taskStats.num2 = int.Parse(num2);
                break;
            case ETask.PitchesStrikeOut:
                taskStats.statsNum = int.Parse(num0);
                if (num1 == null)
                    taskStats.num1 = -1;
                else
                    taskStats.num1 = int.Parse(num1);
                if (num2 == null)
                    taskStats.num2 = -1;
                else
                    taskStats.num2 = int.Parse(num2);
                break;
            case ETask.HitStreakInChallenge:
                taskStats.statsNum = int.Parse(num0);
                if (num1 == null)
                    taskStats.num1 = -1;
                else
                    taskStats.num1 = int.Parse(num1);
                if (num2 == null)
                    taskStats.num2 = -1;
                else
                    taskStats.num2 = int.Parse(num2);
                break;
            case ETask.BehaviorInFallOut:
                taskStats.statsNum = int.Parse(num0);
                if (num1 == null)
                    taskStats.num1 = -1;
                else
                    taskStats.num1 = int.Parse(num1);
                if (num2 == null)
                    taskStats.num2 = -1;
                else
                    taskStats.num2 = int.Parse(num2);
                break;
            case ETask.StrikeOutInBasesLoaded:
                taskStats.statsNum = int.Parse(num0);
                if (num1 == null)
                    taskStats.num1 = -1;
                else
                    taskStats.num1 = int.Parse(num1);
                if (num2 == null)
                    taskStats.num2 = -1;
                else
                    taskStats.num2 = int.Parse(num2);
                break;
            case ETask.Shutout:
                break;
            case ETask.RegluarSeason:
                break;
            case ETask.SeasonFianl:
                break;
            case ETask.WinGame:
                taskStats.statsNum = int.Parse(num0);
                if (num1 == null)
                    taskStats.num1 = -1;
                else
                    taskStats.num1 = int.Parse(num1);
                if (num2 == null)
                    taskStats.num2 = -1;
                else
                    taskStats.num2 = int.Parse(num2);
                break;
            case ETask.ShutoutAndScores:
                taskStats.statsNum = int.Parse(num0);
                if (num1 == null)
                    taskStats.num1 = -1;
                else
                    taskStats.num1 = int.Parse(num1);
                if (num2 == null)
                    taskStats.num2 = -1;
                else
                    taskStats.num2 = int.Parse(num2);
                break;
            case ETask.SeasonRank:
                taskStats.statsNum = int.Parse(num0);
                if (num1 == null)
                    taskStats.num1 = -1;
                else
                    taskStats.num1 = int.Parse(num1);
                if (num2 == null)
                    taskStats.num2 = -1;
                else
                    taskStats.num2 = int.Parse(num2);
                break;
            case ETask.Draft:
                taskStats.statsNum = int.Parse(num0);
                if (num1 == null)
                    taskStats.num1 = -1;
                else
                    taskStats.num1 = int.Parse(num1);
                if (num2 == null)
                    taskStats.num2 = -1;
                else
                    taskStats.num2 = int.Parse(num2);
                break;
            case ETask.CupRound:
                taskStats.statsNum = int.Parse(num0);
                if (num1 == null)
                    taskStats.num1 = -1;
                else
                    taskStats.num1 = int.Parse(num1);
                if (num2 == null)
                    taskStats.num2 = -1;
                else
                    taskStats.num2 = int.Parse(num2);
                break;
        }
        return taskStats;
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class DailyTaskDataListDailyTaskData {
    
    private string idField;
    
    private string taskNameField;
    
    private string taskDesField;
    
    private string taskTypeField;
    
    private string taskPara1Field;
    
    private string taskPara2Field;
    
    private string taskPara3Field;
    
    private string rewardPackIdField;
    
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
    public string TaskName {
        get {
            return this.taskNameField;
        }
        set {
            this.taskNameField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string TaskDes {
        get {
            return this.taskDesField;
        }
        set {
            this.taskDesField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string TaskType {
        get {
            return this.taskTypeField;
        }
        set {
            this.taskTypeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string TaskPara1 {
        get {
            return this.taskPara1Field;
        }
        set {
            this.taskPara1Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string TaskPara2 {
        get {
            return this.taskPara2Field;
        }
        set {
            this.taskPara2Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string TaskPara3 {
        get {
            return this.taskPara3Field;
        }
        set {
            this.taskPara3Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string RewardPackId {
        get {
            return this.rewardPackIdField;
        }
        set {
            this.rewardPackIdField = value;
        }
    }
}
