/*
 * Holds the achievement rows that XmlSerializer reads from AchievementData elements, and builds
 * Achievement objects and reward values from them on request. Every row field is kept as text and
 * parsed with int.Parse only when a getter runs, so a non-numeric value throws FormatException at
 * lookup rather than at load. The caller's num is used directly as a zero-based array index in all
 * three methods.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

[Serializable, XmlRoot(IsNullable=false, Namespace=""), DesignerCategory("code"), DebuggerStepThrough, GeneratedCode("xsd", "4.0.30319.17929"), XmlType(AnonymousType=true)]
public class AchievementDataList
{
	private AchievementDataListAchievementData[] achievementDataField;

    [XmlElement("AchievementData", Form=XmlSchemaForm.Unqualified)]
	public AchievementDataListAchievementData[] AchievementData
	{
		get
		{
			return this.achievementDataField;
		}
		set
		{
			this.achievementDataField = value;
		}
	}

	public AchievementDataList()
	{
	}

	public Achievement GetById(int num)
	{
		// The same index is also passed to Achievement as its first argument, so a row's id is its
		// position in the array.
		int index = num;
		string desc = this.AchievementData[index].achiDes;
		// levelCon1 is stored one-based and the enum is zero-based, so a value of "3" becomes
		// (EAchievements)2.
		EAchievements type = (EAchievements)(int.Parse(this.AchievementData[index].levelCon1) - 1);
		int level1Para = int.Parse(this.AchievementData[index].level1ConPara);
		int level2Para = int.Parse(this.AchievementData[index].level2ConPara);
		int level3Para = int.Parse(this.AchievementData[index].level3ConPara);
		EAchSortCategory sortCategory = (EAchSortCategory)int.Parse(this.AchievementData[index].achiType);
		Achievement result = new Achievement(index, desc, type, level1Para, level2Para, level3Para, sortCategory);
		return result;
	}

	public int GetCoinType(int num, int grade)
	{
		int coinType = 0;
		// Only grades 1 and 2 get their own columns; any other grade, such as 0 or 4, reads the
		// level 3 column.
		if (grade == 1)
		{
			coinType = int.Parse(this.AchievementData[num].level1RewardType);
		}
		else if (grade == 2)
		{
			coinType = int.Parse(this.AchievementData[num].level2RewardType);
		}
		else
		{
			coinType = int.Parse(this.AchievementData[num].level3RewardType);
		}
		return coinType;
	}

	public int GetCoinNum(int num, int grade)
	{
		int coinNum = 0;
		// Grades map to columns as in GetCoinType, with any grade other than 1 or 2 reading
		// level3Reward.
		if (grade == 1)
		{
			coinNum = int.Parse(this.AchievementData[num].level1Reward);
		}
		else if (grade == 2)
		{
			coinNum = int.Parse(this.AchievementData[num].level2Reward);
		}
		else
		{
			coinNum = int.Parse(this.AchievementData[num].level3Reward);
		}
		return coinNum;
	}
}
