/*
 * Reads tournament settings by level from TournamentData rows that XmlSerializer fills. Level
 * counts from 1, so level 1 reads index 0. The round number selects a column: 0 is first, 1 is
 * second, 2 is semi, and any other value is final. Values are stored as text and parsed with
 * int.Parse on each call.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

[Serializable, XmlRoot(IsNullable=false, Namespace=""), DesignerCategory("code"), DebuggerStepThrough, GeneratedCode("xsd", "4.0.30319.17929"), XmlType(AnonymousType=true)]
public class TournamentDataList
{
	private TournamentDataListTournamentData[] tournamentDataField;

    [XmlElement("TournamentData", Form=XmlSchemaForm.Unqualified)]
	public TournamentDataListTournamentData[] TournamentData
	{
		get
		{
			return this.tournamentDataField;
		}
		set
		{
			this.tournamentDataField = value;
		}
	}

	public TournamentDataList()
	{
	}

	/// <summary>
	/// Example: level 3 with num 2 parses tournamentDataField[2].SemiDifficultyBottom.
	/// </summary>
	public int GetMinDifficulty(int level, int num)
	{
		if (num == 0)
		{
			return int.Parse(this.tournamentDataField[level - 1].FirstDifficultyBottom);
		}
		if (num == 1)
		{
			return int.Parse(this.tournamentDataField[level - 1].SecondDifficultyBottom);
		}
		if (num == 2)
		{
			return int.Parse(this.tournamentDataField[level - 1].SemiDifficultyBottom);
		}
		// Any num other than 0, 1 or 2, including a negative one, reads the final round.
		return int.Parse(this.tournamentDataField[level - 1].FinalDifficultyBottom);
	}

	/// <summary>
	/// Uses the same round mapping as GetMinDifficulty, but reads the Top columns.
	/// </summary>
	public int GetMaxDifficulty(int level, int num)
	{
		if (num == 0)
		{
			return int.Parse(this.tournamentDataField[level - 1].FirstDifficultyTop);
		}
		if (num == 1)
		{
			return int.Parse(this.tournamentDataField[level - 1].SecondDifficultyTop);
		}
		if (num == 2)
		{
			return int.Parse(this.tournamentDataField[level - 1].SemiDifficultyTop);
		}
		return int.Parse(this.tournamentDataField[level - 1].FinalDifficultyTop);
	}

	public int GetRewardPack(int level)
	{
		return int.Parse(this.tournamentDataField[level - 1].LimitedTimeReward);
	}

	/// <summary>
	/// Only the fee amount is parsed here; EntryFeeType is not read.
	/// </summary>
	public int GetEntryFeeNum(int level)
	{
		return int.Parse(this.tournamentDataField[level - 1].EntryFee);
	}
}
