using System;
using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class RewardsPackDataList {
	private RewardsPackDataListRewardsPackData[] rewardsPackDataField;

	/// <remarks/>
	[System.Xml.Serialization.XmlElementAttribute("RewardsPackData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
	public RewardsPackDataListRewardsPackData[] RewardsPackData {
		get {
			return this.rewardsPackDataField;
		}
		set {
			this.rewardsPackDataField = value;
			for (int i = 0; i < this.rewardsPackDataField.Length; i++) {
				this.rewardsPackDataField[i].Init();
			}
		}
	}

	public RewardData GetReward (int num)
	{
		num = num % 100;
		RewardData rewardData = new RewardData ();
		float per = 0;
		float rand = UnityEngine.Random.Range (0.0f, 1.0f);
		for (int i = 0; i < 8; i++) {
			per += RewardsPackData[num-1].itemProb[i];
			if (per > rand) {
				rewardData.type = RewardsPackData[num-1].itemType[i];
				rewardData.id = RewardsPackData[num-1].itemId[i];
				rewardData.num = RewardsPackData[num-1].itemNum[i];
				return rewardData;
			}
		}
		rewardData.type = RewardsPackData[num-1].itemType[8];
		rewardData.id = RewardsPackData[num-1].itemId[8];
		rewardData.num = RewardsPackData[num-1].itemNum[8];
		return rewardData;
	}
}
