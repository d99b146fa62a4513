/*
 * Holds one team difficulty row per level and returns each level's starProb array. Whenever the
 * array is assigned, the setter calls Init on each row that is not null.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

[Serializable, XmlRoot(IsNullable=false, Namespace=""), DesignerCategory("code"), DebuggerStepThrough, GeneratedCode("xsd", "4.0.30319.17929"), XmlType(AnonymousType=true)]
public class TeamDifficultyDataList
{
	private TeamDifficultyDataListTeamDifficultyData[] teamDifficultyDataField;

    [XmlElement("TeamDifficultyData", Form=XmlSchemaForm.Unqualified)]
	public TeamDifficultyDataListTeamDifficultyData[] TeamDifficultyData
	{
		get
		{
			return this.teamDifficultyDataField;
		}
		set
		{
			this.teamDifficultyDataField = value;
			int count = this.teamDifficultyDataField.Length;
			for (int i = 0; i < count; i++)
			{
				// Null entries are skipped, so they are not initialized.
				if (this.teamDifficultyDataField[i] != null)
				{
					this.teamDifficultyDataField[i].Init();
				}
			}
		}
	}

	public TeamDifficultyDataList()
	{
	}

	/// <summary>
	/// levelNum counts from 1, so level 1 reads index 0. The row's starProb field is returned as it
	/// is.
	/// </summary>
	public float[] GetTeamDifficultyLevel(int levelNum)
	{
		return this.teamDifficultyDataField[levelNum - 1].starProb;
	}
}
