/*
 * Runs a sales banner carousel. The banner advances to the next item every 3 seconds, or at once
 * when dragged. The change coroutine slides the current item toward x = -190 while the next one,
 * placed at x = +190, slides to the centre over half a second. It then hides the old item and
 * makes the new one current. Clicking opens the week sale when item 0 is showing and the month
 * sale otherwise.
 */
using UnityEngine;
using System.Collections;

public class SaleItem : MonoBehaviour
{
	public GameObject[] item;
	public UIPanel panel;
	
	private int id = 0;
	private bool isShow;
	/// <summary>
	/// Countdown in seconds to the next automatic advance; Update, OnDrag and Init all reset it to
	/// 3.
	/// </summary>
	private float time = 3f;
	
	private Vector3 leftPoint = new Vector3(-190, 0, 0);
	private Vector3 rightPoint = new Vector3(190, 0, 0);
	
	public void Update()
	{
		time -= Time.deltaTime;		
		if ( time < 0)
		{
			time = 3f;
			StartCoroutine(change());
		}		
	}
	
	IEnumerator change()
	{
		isShow = true;
		
		float time = 0.5f;
		int leftId = id;
        // Wraps around. With 3 items and id 2, the next item is (2 + 1) % 3 = 0.
        int rightId = (id + 1) % item.Length;


		item[rightId].transform.localPosition = rightPoint;
        item[rightId].SetActiveRecursively(true);
		int speed = 10;
		
		while ( time > 0)
		{
			time -= Time.deltaTime;
			// Lerping by 10 * deltaTime each frame covers a fixed share of the remaining gap, so
			// the motion eases out rather than moving at constant speed.
			item[leftId].transform.localPosition = Vector3.Lerp(item[leftId].transform.localPosition, leftPoint, speed*Time.deltaTime);
			item[rightId].transform.localPosition = Vector3.Lerp(item[rightId].transform.localPosition, Vector3.zero, speed*Time.deltaTime);
			yield return null;	
		}
		item[leftId].SetActiveRecursively(false);
        // Snaps to the exact centre, because the eased lerp may not reach zero within 0.5 s.
        item[rightId].transform.localPosition = Vector3.zero;
		
		id = rightId;
		isShow = false;
	}
	
	void OnDrag(Vector2 delta)
	{
		// isShow is true while a slide is running, so a drag cannot start a second slide on top of
		// it.
		if (isShow)
			return;
		
		time = 3f;
		StartCoroutine(change());
	}
	
	void OnClick()
	{
		if (id == 0)
			ShellManager.instance.ShowDialogWeekSale();
		else
			ShellManager.instance.ShowDialogMonthSale();
	}
	
	/// <summary>
	/// Marks the panel dirty every frame for half a second so that it redraws after Init changes
	/// which items are active.
	/// </summary>
	IEnumerator updatePanel()
	{
		float time = 0.5f;

        while ( time > 0)
        {
            time -= Time.deltaTime;
            panel.SetDirty();
			yield return null;	
        }	
	}
	
	public void Init()
	{
		time = 3f;
		id = 0;
		item[0].transform.localPosition = Vector3.zero;
		for (int i = 0; i < item.Length; ++i)
        {
            if (i != 0)
                item[i].SetActiveRecursively(false);
        }
		item[0].SetActiveRecursively(true);
        StartCoroutine(updatePanel());
	}
}
