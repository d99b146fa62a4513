/*
 * Holds the challenge dialog's start and end panels and their score labels, and on Start activates
 * the start panel and all its children.
 */
using UnityEngine;

public class DialogChallenge : MonoBehaviour
{
	public GameObject dialogEnd;
    public GameObject dialogStart;
    public UILabel labelTime;
    public UILabel labelScore;
    public UILabel labelScoreInEnd;
    public UILabel labelRecordNum;
    public UILabel labelRewardNum;
    public UILabel labelRecordUp;
    public GameObject labelNewRecord;
	
	void Start()
    {
        dialogStart.SetActiveRecursively(true);
	}
}
