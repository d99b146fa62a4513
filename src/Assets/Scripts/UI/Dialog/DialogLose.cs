/*
 * Loss dialog that points to the first draft pick type the team owns. Setup finds the first of
 * four draftNum entries above zero, shows its count and keeps only its icon: counts {0, 2, 5, 0}
 * show X2 with obj[1]. With none owned, obj[0] stays and the count is hidden.
 */
using UnityEngine;

public class DialogLose : UIDialog
{
    public GameObject[] obj;

    public UILabel labelNum;
    public UILabel labelBg;

    public void Setup()
    {
        for (int i = 0; i < 4; i++)
        {
            if (AppManager.instance.StoreManager.myTeamData.draftNum[i] > 0)
            {
                labelNum.text = "X" + AppManager.instance.StoreManager.myTeamData.draftNum[i];
                SetObj(i);
                return;
            }
        }

        SetObj(0);

        labelBg.gameObject.SetActiveRecursively(false);
        labelNum.gameObject.SetActiveRecursively(false);
    }

    public void SetObj(int x)
    {
        for (int i = 0, max = obj.Length; i < max; i++)
        {
            if (i != x)
            {
                obj[i].SetActiveRecursively(false);
            }
        }
    }

    public void GoAction()
    {
        ShellManager.instance.DraftPressed();
        Close();
    }

}
