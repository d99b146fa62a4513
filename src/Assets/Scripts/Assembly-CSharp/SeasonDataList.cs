/*
 * Looks up one team's season settings from a flat array of SeasonData rows that XmlSerializer
 * fills. Rows are grouped in blocks of 17 per level, so every getter computes the index (level -
 * 1) * 17 + teamNum. Here level counts from 1 and teamNum counts from 0 inside its block. Numeric
 * columns are stored as text and parsed with int.Parse on each call, so a bad value throws only
 * when it is read.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

[Serializable, XmlRoot(IsNullable=false, Namespace=""), DesignerCategory("code"), DebuggerStepThrough, GeneratedCode("xsd", "4.0.30319.17929"), XmlType(AnonymousType=true)]
public class SeasonDataList
{
	private SeasonDataListSeasonData[] seasonDataField;

    [XmlElement("SeasonData", Form=XmlSchemaForm.Unqualified)]
	public SeasonDataListSeasonData[] SeasonData
	{
		get
		{
			return this.seasonDataField;
		}
		set
		{
			this.seasonDataField = value;
		}
	}

	public SeasonDataList()
	{
	}

	public string GetSeasonTeamName(int level, int teamNum)
	{
		// Example: level 2, team 3 gives (2 - 1) * 17 + 3 = 20. A teamNum of 17 or more lands in
		// the next level's block, and an index past the end throws IndexOutOfRangeException.
		return this.seasonDataField[(level - 1) * 17 + teamNum].Name;
	}

	public int GetDifficulty(int level, int teamNum)
	{
		return int.Parse(this.seasonDataField[(level - 1) * 17 + teamNum].TeamDifficulty);
	}

	public int GetDistrict(int level, int teamNum)
	{
		return int.Parse(this.seasonDataField[(level - 1) * 17 + teamNum].District);
	}

	public int GetArtId(int level, int teamNum)
	{
		return int.Parse(this.seasonDataField[(level - 1) * 17 + teamNum].ArtID);
	}

	/// <summary>
	/// Picks the column that matches the category and parses it, using the same row index as the
	/// other getters.
	/// </summary>
	public int GetUpgradeLevel(int level, int teamNum, EUpgradeCategory upgrade)
	{
		if (upgrade == EUpgradeCategory.PitchingCoach)
		{
			return int.Parse(this.seasonDataField[(level - 1) * 17 + teamNum].PitchingCoach);
		}
		if (upgrade == EUpgradeCategory.HittingCoach)
		{
			return int.Parse(this.seasonDataField[(level - 1) * 17 + teamNum].HittingCoach);
		}
		if (upgrade == EUpgradeCategory.BaseCoach)
		{
			return int.Parse(this.seasonDataField[(level - 1) * 17 + teamNum].BaseCoach);
		}
		if (upgrade == EUpgradeCategory.Trainer)
		{
			return int.Parse(this.seasonDataField[(level - 1) * 17 + teamNum].Trainer);
		}
		if (upgrade == EUpgradeCategory.PitchCalling)
		{
			return int.Parse(this.seasonDataField[(level - 1) * 17 + teamNum].PitchCalling);
		}
		if (upgrade == EUpgradeCategory.CatcherArm)
		{
			return int.Parse(this.seasonDataField[(level - 1) * 17 + teamNum].CatcherArm);
		}
		if (upgrade == EUpgradeCategory.InfieldHands)
		{
			return int.Parse(this.seasonDataField[(level - 1) * 17 + teamNum].InfieldHands);
		}
		if (upgrade == EUpgradeCategory.OutfieldHands)
		{
			return int.Parse(this.seasonDataField[(level - 1) * 17 + teamNum].OutfieldHands);
		}
		if (upgrade == EUpgradeCategory.OutfieldArms)
		{
			return int.Parse(this.seasonDataField[(level - 1) * 17 + teamNum].OutfieldArms);
		}
		// A category with no column here returns 0 without touching the array, so no index check
		// happens in that case.
		return 0;
	}
}
