/*
 * Lists the ten stadium levels, one row each, with the gems each yields from fieldGet[1] to
 * fieldGet[10]. Level i sits at y = -height × (i - 1), so level 1 is at 0.
 */
using UnityEngine;

public class DialogFieldLevel : UIDialog
{
    public GameObject fieldItem;
    public Transform parent;
    public int height;

    public void Setup()
    {
        for (int i = 1; i <= 10; i++)
        {
            GameObject obj = (GameObject)(GameObject)Instantiate(fieldItem);

            obj.transform.parent = parent;
            obj.transform.localPosition = new Vector3(0, -height * (i - 1), 0);
            obj.transform.localScale = Vector3.one;

            FieldItem item = obj.GetComponent<FieldItem>();

            if (item != null)
            {
                item.Set(i, GlobeData.fieldGet[i]);
            }
        }
    }
}
