/*
 * Per-item height and stick-to-top settings read by UIVTable's three-argument InsertItem.
 */
using UnityEngine;

public class UIVTableItem : MonoBehaviour {

    public bool StickToTop;
    public float Height = 100;
}
