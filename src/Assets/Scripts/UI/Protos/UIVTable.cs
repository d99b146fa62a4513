/*
 * Vertical scrolling list that parents item GameObjects under a generated "Items" pivot. Each item
 * is placed below the top marker by the sum of the heights before it. Items are kept in an ordered
 * list of TableItem records keyed by an arbitrary id, and inserts and removals re-lay out every
 * item and raise SelectionChangeEvent. Dragging moves the pivot directly, and releasing springs it
 * toward a target clamped between the top and bottom markers. Each LateUpdate pins a stick-to-top
 * item that has scrolled past the top marker. Init (run from Awake) must precede adding items,
 * since it creates the pivot and records topPosition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/UI/UIVTable")]
public class UIVTable : MonoBehaviour
{
    #region classes

    public delegate void OnSelectionChange();

    private enum ScrollMode
    {
        None,
        Vertical,
    }

    /// <summary>
    /// Per-item record; height positions this item and every later one, and entryId is matched with
    /// Equals by Find.
    /// </summary>
    public class TableItem
    {
        public bool collidersActive;
        public object entryId;
        public Transform entryTransform;
        public float height;
        public bool stickToTop;
    }

    #endregion

    #region variables

    public event OnSelectionChange SelectionChangeEvent;

    public Transform bottom;
    public Transform center;
    /// <summary>
    /// Used by the three-argument InsertItem when the instance has no UIVTableItem component.
    /// </summary>
    public float defaultItemHeight = 100;
    private List<TableItem> items = new List<TableItem>();
    private Vector2 lastTouch;
    /// <summary>
    /// Parent of every item transform; scrolling moves this, never the items themselves.
    /// </summary>
    private Transform pivot;
    private float realTimeDelta;
    public UIScrollBar scrollBar;
    private ScrollMode scrollMode = ScrollMode.None;
    /// <summary>
    /// Scales the last drag delta into the extra distance added when a drag is released.
    /// </summary>
    public float speedCoeff = 0.1f;
    private float speedX;
    private float speedY;
    public Transform top;
    /// <summary>
    /// Pivot's local y right after Init; scroll values are measured relative to it.
    /// </summary>
    private float topPosition;

    #endregion

    #region methods

    /// <summary>
    /// Appends, taking height and stickiness from a UIVTableItem on the instance if it has one.
    /// </summary>
    public int AddItem(GameObject itemInstance, object itemId)
    {
        return InsertItem(itemInstance, items.Count, itemId);
    }

    public int AddItem(GameObject itemInstance, object itemId, int itemHeight, bool stickToTop)
    {
        return DoInsertItem(itemInstance, items.Count, itemId, itemHeight, stickToTop);
    }

    private void Awake()
    {
        Init();
    }

    /// <summary>
    /// Keeps y, a pivot local y in the table's space, between the top marker's y and the bottom
    /// marker's y plus the total content height. Example: top 0, bottom -300, content 500 keeps y
    /// in 0..200, so the last item's bottom rises no higher than the bottom marker. When content is
    /// shorter than the view, the second check runs last and y ends at the top value.
    /// </summary>
    private void ClampScrollY(ref float y)
    {
        var topPos = top.position;
        var bottomPos = bottom.position;
        var localTop = transform.InverseTransformPoint(topPos);
        var localBottom = transform.InverseTransformPoint(bottomPos);
        var overallHeight = GetOverallHeight();

        if (y - overallHeight > localBottom.y)
        {
            y = localBottom.y + overallHeight;
        }

        if (y < localTop.y)
        {
            y = localTop.y;
        }
    }

    /// <summary>
    /// Unlike RemoveItem, this neither repositions nor raises SelectionChangeEvent.
    /// </summary>
    public void Clear()
    {
        foreach (var item in items)
        {
            if (item != null && item.entryTransform != null)
            {
                Destroy(item.entryTransform.gameObject);
            }
        }
        items.Clear();
    }

    /// <summary>
    /// A negative index becomes 0, and any index at or past the end appends, so the returned index
    /// is where the item really landed.
    /// </summary>
    private int DoInsertItem(GameObject itemInstance, int index, object itemId, float itemHeight, bool stickToTop)
    {
        if (index < 0)
        {
            index = 0;
        }

        var tableItem = new TableItem
        {
            entryTransform = itemInstance.transform,
            entryId = itemId,
            collidersActive = true,
            height = itemHeight,
            stickToTop = stickToTop
        };

        if (index >= items.Count)
        {
            index = items.Count;
            items.Add(tableItem);
        }
        else
        {
            items.Insert(index, tableItem);
        }

        // Setting parent keeps the world transform, so local position, scale and rotation are
        // reset afterwards to fit the item into its slot.
        itemInstance.transform.parent = pivot;
        itemInstance.transform.localPosition = new Vector3(0f, -GetItemY(index), 0f);
        itemInstance.transform.localScale = Vector3.one;
        itemInstance.transform.localRotation = Quaternion.identity;

        // Springs later items down by the new item's height.
        RepositionAll();

        if (SelectionChangeEvent != null)
        {
            SelectionChangeEvent();
        }

        return index;
    }

    /// <summary>
    /// For a found id, scrolls just enough to align the item's top edge with the top marker if it
    /// sticks out above. If it sticks out below instead, it aligns the bottom edge with the bottom
    /// marker. Unknown ids do nothing. Item offsets grow downward while marker ys are in pivot
    /// space, hence the negations.
    /// </summary>
    public void EnsureItemInBounds(object itemId)
    {
        var index = 0;
        if (Find(itemId, ref index))
        {
            var scrollY = GetScrollY();
            var localTop = pivot.InverseTransformPoint(top.position);
            var localBottom = pivot.InverseTransformPoint(bottom.position);
            var topY = localTop.y;
            var bottomY = localBottom.y;

            var itemTopY = GetItemTopY(index);
            var itemBottomY = GetItemBottomY(index);
            if (itemTopY < -topY)
            {
                SetScrollY(scrollY + topY + itemTopY);
            }
            else if (itemBottomY > -bottomY)
            {
                SetScrollY(scrollY + itemBottomY + bottomY);
            }
        }
    }

    /// <summary>
    /// Linear search where the first matching id wins. Items with a null id never match, and index
    /// is left untouched when nothing matches.
    /// </summary>
    public bool Find(object itemId, ref int index)
    {
        for (int i = 0; i < items.Count; i++)
        {
            TableItem item = items[i];
            if (item.entryId != null && item.entryId.Equals(itemId))
            {
                index = i;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Distance from the pivot down to the item's bottom edge.
    /// </summary>
    private float GetItemBottomY(int index)
    {
        var offset = 0.0f;
        for (int i = 0; i < index; i++)
        {
            var item = items[i];
            offset += item.height;
        }
        return offset + items[index].height;
    }

    public object GetItemId(int index)
    {
        if (index >= 0 && index < items.Count)
        {
            return items[index].entryId;
        }
        return null;
    }

    public GameObject GetItemInstance(int index)
    {
        if (index >= 0 && index < items.Count)
        {
            return items[index].entryTransform.gameObject;
        }
        return null;
    }

    public GameObject GetItemInstance(object itemId)
    {
        var index = 0;
        if (Find(itemId, ref index))
        {
            return items[index].entryTransform.gameObject;
        }
        return null;
    }

    public int GetItemsCount()
    {
        return items.Count;
    }

    /// <summary>
    /// Sum of earlier heights, which is the distance from the pivot down to the item's top edge.
    /// </summary>
    private float GetItemTopY(int index)
    {
        var offset = 0.0f;
        for (int i = 0; i < index; i++)
        {
            var item = items[i];
            offset += item.height;
        }
        return offset;
    }

    /// <summary>
    /// Distance to the item's center; items sit at its negation. Example: heights 100, 60 and 80
    /// put item 2's center at 100 + 60 + 40 = 200.
    /// </summary>
    private float GetItemY(int index)
    {
        var offset = 0.0f;
        for (int i = 0; i < index; i++)
        {
            var item = items[i];
            offset += item.height;
        }
        return offset + items[index].height / 2;
    }

    private float GetOverallHeight()
    {
        var height = 0.0f;
        for (int i = 0; i < items.Count; i++)
        {
            height += items[i].height;
        }
        return height;
    }

    /// <summary>
    /// Zero at the position set by Init; it grows as the pivot moves up, because items hang below
    /// it.
    /// </summary>
    public float GetScrollY()
    {
        return pivot.localPosition.y - topPosition;
    }

    /// <summary>
    /// The pivot is created only once, but every call snaps it back to the top marker and resets
    /// topPosition, discarding any scroll.
    /// </summary>
    public void Init()
    {
        if (center == null)
        {
            center = transform;
        }

        if (pivot == null)
        {
            var itemsGo = new GameObject("Items");
            pivot = itemsGo.transform;
            pivot.parent = transform;
        }

        if (pivot != null)
        {
            // top must be assigned; the pivot is moved before topPosition is read so the two
            // agree.
            pivot.position = top.position;
            pivot.localScale = Vector3.one;
            pivot.localRotation = Quaternion.identity;
            topPosition = pivot.localPosition.y;
        }
    }

    public int InsertItem(GameObject itemInstance, int index, object itemId)
    {
        var vitem = itemInstance.GetComponent<UIVTableItem>();
        if (vitem != null)
        {
            return DoInsertItem(itemInstance, index, itemId, vitem.Height, vitem.StickToTop);
        }
        return DoInsertItem(itemInstance, index, itemId, defaultItemHeight, false);
    }

    public int InsertItem(GameObject itemInstance, int index, object itemId, int itemHeight, bool stickToTop)
    {
        return DoInsertItem(itemInstance, index, itemId, itemHeight, stickToTop);
    }

    /// <summary>
    /// Runs after every Update, so sticky items are placed against the pivot position for that
    /// frame.
    /// </summary>
    private void LateUpdate()
    {
        RepositionStickyItems();
        UpdateScrollBars();
    }

    /// <summary>
    /// The first drag after a press only switches to vertical mode without moving. Later drags add
    /// delta.y to the pivot and disable any running SpringPosition so it does not pull against the
    /// finger.
    /// </summary>
    public void OnDrag(Vector2 delta)
    {
        Vector2 dragPos = UICamera.currentCamera.ScreenToWorldPoint(UICamera.lastTouchPosition);
        var dragVector = dragPos - lastTouch;
        lastTouch = dragPos;

        speedX = Mathf.Lerp(speedX, dragVector.x / Time.fixedDeltaTime, 1.0f);
        speedY = Mathf.Lerp(speedY, dragVector.y / Time.fixedDeltaTime, 1.0f);

        speedX = delta.x;
        speedY = delta.y;

        switch (scrollMode)
        {
            case ScrollMode.None:
                scrollMode = ScrollMode.Vertical;
                break;

            case ScrollMode.Vertical:
                var ppos = pivot.localPosition;
                ppos.y += speedY;
                pivot.localPosition = ppos;
                var sp = pivot.GetComponent<SpringPosition>();
                if (sp != null)
                {
                    sp.enabled = false;
                }
                break;
        }
    }

    /// <summary>
    /// Press clears speedY and records the touch point. Releasing after a vertical drag springs the
    /// pivot to its y plus speedY * speedCoeff, clamped. Example: a last delta of 40 with
    /// coefficient 0.1 adds 4 units. The mode always resets to None.
    /// </summary>
    public void OnPress(bool pressed)
    {
        if (pressed)
        {
            speedY = 0;
            lastTouch = UICamera.currentCamera.ScreenToWorldPoint(UICamera.lastTouchPosition);
        }
        else
        {
            if (scrollMode == ScrollMode.Vertical)
            {
                var target = pivot.transform.localPosition;
                var dy = pivot.transform.localPosition.y + speedY * speedCoeff;
                ClampScrollY(ref dy);
                target.y = dy;
                var sp = SpringPosition.Begin(pivot.gameObject, target, 13.0f);
                sp.ignoreTimeScale = true;
            }
        }
        scrollMode = ScrollMode.None;
    }

    public void PrintItems()
    {
        for (int i = 0; i < items.Count; i++)
        {
            Debug.Log(items[i].entryId);
        }
    }

    /// <summary>
    /// Out-of-range indexes are ignored; remaining items spring up to close the gap.
    /// </summary>
    public void RemoveItem(int index)
    {
        if (index >= 0 && index < items.Count)
        {
            var item = items[index];
            Destroy(item.entryTransform.gameObject);

            items.RemoveAt(index);
            RepositionAll();

            if (SelectionChangeEvent != null)
            {
                SelectionChangeEvent();
            }
        }
    }

    public void RemoveItem(object itemId)
    {
        var index = 0;
        if (Find(itemId, ref index))
        {
            RemoveItem(index);
        }
    }

    /// <summary>
    /// Detaches the object to the scene root instead of destroying it and hands it back; returns
    /// null for an unknown id.
    /// </summary>
    public GameObject RemoveItemKeepInstance(object itemId)
    {
        var index = 0;
        if (!Find(itemId, ref index))
        {
            return null;
        }

        var item = items[index];
        var result = item.entryTransform.gameObject;
        result.transform.parent = null;
        items.RemoveAt(index);
        RepositionAll();

        if (SelectionChangeEvent != null)
        {
            SelectionChangeEvent();
        }

        return result;
    }

    /// <summary>
    /// Only the first match changes; if newItemId is already used, Find will then return whichever
    /// of the two comes first.
    /// </summary>
    public void ReplaceItemId(object oldItemId, object newItemId)
    {
        var index = 0;
        if (Find(oldItemId, ref index))
        {
            items[index].entryId = newItemId;
        }
    }

    /// <summary>
    /// Active items spring to their slots so moves animate; inactive ones are set directly, because
    /// components on an inactive object do not update.
    /// </summary>
    protected void RepositionAll()
    {
        if (items.Count != 0)
        {
            for (int i = 0; i < items.Count; i++)
            {
                var child = items[i].entryTransform;
                if (child.gameObject.active)
                {
                    var springPos = SpringPosition.Begin(child.gameObject, new Vector3(0f, -GetItemY(i), 0f), 13.0f);
                    springPos.ignoreTimeScale = true;
                }
                else
                {
                    child.localPosition = new Vector3(0f, -GetItemY(i), 0f);
                }
            }
        }
    }

    /// <summary>
    /// Among stick-to-top items, the loop keeps the last one whose top edge is above the top marker
    /// and stops at the first one below it. The upper item is pinned with its top at the marker. If
    /// the next sticky item's top is closer to the marker than that height, the upper item rides on
    /// it instead. Example: top 0, height 50, next top at -30 puts the center at -5.
    /// </summary>
    protected void RepositionStickyItems()
    {
        if (items.Count != 0)
        {
            var localTop = transform.InverseTransformPoint(top.position);
            TableItem firstSticky = null;
            var stickyIndex = -1;
            TableItem nextSticky = null;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].stickToTop)
                {
                    var itemYAbs = -GetItemY(i) + pivot.localPosition.y + items[i].height / 2;
                    if (itemYAbs > localTop.y)
                    {
                        firstSticky = items[i];
                    }
                    else
                    {
                        stickyIndex = i;
                        nextSticky = items[i];
                        break;
                    }
                }
            }

            if (firstSticky != null)
            {
                var destY = localTop.y - firstSticky.height / 2;

                if (nextSticky != null)
                {
                    var dist = GetItemY(stickyIndex) - pivot.localPosition.y - nextSticky.height / 2;
                    if (localTop.y + dist < firstSticky.height)
                    {
                        destY = -dist + firstSticky.height / 2;
                    }
                }

                var pos = firstSticky.entryTransform.localPosition;
                // Converts the table-space target into the pivot's local space.
                pos.y = destY - pivot.localPosition.y;
                firstSticky.entryTransform.localPosition = pos;
            }

            if (nextSticky != null)
            {
                // Snaps the next sticky item back to its normal slot in case it was pinned
                // earlier.
                nextSticky.entryTransform.localPosition = new Vector3(0, -GetItemY(stickyIndex), 0f);
            }
        }
    }

    /// <summary>
    /// Total height minus view height (top - bottom) puts the end of content on the bottom marker.
    /// Example: content 500 and view 300 give 200. Shorter content gives a negative, unclamped
    /// value.
    /// </summary>
    public void ScrollToBottom()
    {
        var top = transform.InverseTransformPoint(this.top.position).y;
        var bottom = transform.InverseTransformPoint(this.bottom.position).y;
        SetScrollY(GetOverallHeight() + bottom - top);
    }

    public void ScrollToTop()
    {
        SetScrollY(0.0f);
    }

    /// <summary>
    /// Jumps without animation and without clamping, stopping any running spring first so it cannot
    /// pull the pivot back.
    /// </summary>
    public void SetScrollY(float y)
    {
        if (pivot == null)
        {
            Init();
        }

        var sp = pivot.GetComponent<SpringPosition>();
        if (sp != null)
        {
            sp.enabled = false;
        }

        var ppos = pivot.localPosition;
        ppos.y = y + topPosition;
        pivot.localPosition = ppos;

        if (y == 0f)
        {
            RepositionAll();
        }
    }

    /// <summary>
    /// Exchanges the ids of two found items, leaving their positions alone; if either id is
    /// missing, nothing changes.
    /// </summary>
    public void SwapItemId(object oldItemId, object newItemId)
    {
        var index1 = 0;
        if (Find(oldItemId, ref index1))
        {
            var index2 = 0;
            if (Find(newItemId, ref index2))
            {
                items[index2].entryId = oldItemId;
                items[index1].entryId = newItemId;
            }
        }
    }

    protected void UpdateScrollBars()
    {
        if (scrollBar != null && items.Count > 0)
        {
        }
    }

    #endregion
}
