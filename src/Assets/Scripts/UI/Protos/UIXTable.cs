using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UIXTable implements a "spinning wheel" style UI selection element where a selection row can be scrolled horizontally.
/// Each column record contains a list of row entries.
/// </summary>

[AddComponentMenu("Scripts/UI/UIXTable")]
public class UIXTable : MonoBehaviour
{
    /// <summary>
    /// Called after the selected column or row selection changes
    /// </summary>
    public delegate void OnSelectionChange();

    public event OnSelectionChange SelectionChangeEvent;

    /// <summary>
    /// How the colliders of row item instances are managed.
    /// Set this to SendMessages in case you want to trigger collider management via messages.
    /// </summary>
    public enum ColliderManagementType
    {
        /// <summary>
        /// In Standard mode the table enables/disables the cached colliders of the item instances directly.
        /// </summary>
        Standard,
        /// <summary>
        /// In SendMessages mode the table will broadcast an EnableColliders message to the item instance.
        /// </summary>
        SendMessages
    };
    public ColliderManagementType colliderManagementType = ColliderManagementType.Standard;

    /// <summary>
    /// Current drag direction, decided once the touch has moved past touchThreshold.
    /// </summary>
    private enum ScrollMode
    {
        None,
        Horizontal,
        Vertical
    }
    private ScrollMode scrollMode = ScrollMode.None;

    /// <summary>
    /// ScrollBar used to represent horizontal scroll position
    /// </summary>
    public UIScrollBar scrollBarX;
    public bool scrollX = true;

    /// <summary>
    /// ScrollBar used to represent vertical scroll position
    /// Will only be used if the current selected column count is > 1
    /// </summary>
    public UIScrollBar scrollBarY;
    public bool scrollY = true;

    /// <summary>
    /// Vertical spacing between items along a column
    /// </summary>
    public int spacingY;

    /// <summary>
    /// Horizontal spacing between columns
    /// </summary>
    public int spacingX;

    /// <summary>
    /// When true vertical dragging and snapping moves all columns together
    /// instead of only the currently selected column.
    /// </summary>
    public bool RowSelection;

    /// <summary>
    /// When true the item that is closest to the table's center is scaled up
    /// relative to the other items, and the column closest to the center
    /// is scaled up relative to the other columns.
    /// </summary>
    public bool scaleSelectedItem;

    /// <summary>
    /// Speed influence coeff. with touch scrolling
    /// </summary>
    public float speedCoeff = 25.0f;

    private float realTimeDelta = 0.0f;

    private Vector2 firstTouch = Vector2.zero;
    private Vector2 lastTouch = Vector2.zero;

    public int[] activeColliderColumns;
    public int[] activeColliderRows;

    /// <summary>
    /// Touch must move this much to trigger a scroll on the axis
    /// </summary>
    public static float touchThreshold = 0.2f;

    
    float speedX = 0.0f;
    float speedY = 0.0f;

    Transform pivot;

    float pivotX;

    int selectedCol = 0;

    public Transform center;

    public int[] visibleColumns = null;
    public int[] visibleRows = null;

    /// <summary>
    /// A value of -1 leaves that bound unclamped. The Max values count back from the end: the last
    /// selectable index is Count - Max.
    /// </summary>
    public int RowMin = -1;
    public int ColumnMin = -1;

    public int RowMax = -1;
    public int ColumnMax = -1;

    private List<TableColumn> columns = new List<TableColumn>();

    public ControlStateController leftScrollArrow = null;
    public ControlStateController rightScrollArrow = null;

    /// <summary>
    /// A column of the table.
    /// </summary>
    public class TableColumn
    {
        /// <summary>
        /// Actually the column(s) contents. Every list row
        /// should be a separate item instance that is childed
        /// by the column pivot.
        /// </summary>
        public List<TableRow> rows;

        /// <summary>
        /// Selected row in column
        /// </summary>
        public int selection = 0;

        /// <summary>
        /// Pivot object the row items are childed to; scale is its parent object.
        /// </summary>
        public GameObject pivot = new GameObject();
        public GameObject scale = new GameObject();
    }


    public class TableRow
    {
        public Transform entryTransform;
        public Collider[] entryColliders;
        public bool collidersActive;
        public object entryId = null;
    }

    /// <summary>
    /// Add new column to table. Column is added to the right of the previously last column.
    /// </summary>
    public int AddColumn()
    {
        // AddColumn can run before Unity calls Start, so it creates the pivot here. The pivot ==
        // null guard in Start keeps the later call from building a second one.
        if(pivot == null)
        {
            Start();
        }

        TableColumn col = new TableColumn();
        columns.Add(col);

        col.rows = new List<TableRow>();

        col.scale.name = "Column " + (columns.Count-1) + " Scale";
        col.scale.transform.parent = pivot;
        // Columns are laid out spacingX apart; for example, with spacingX 100 the third column
        // sits at x 200.
        col.scale.transform.localPosition = new Vector3(spacingX * (columns.Count-1), 0);
        col.scale.transform.localScale = new Vector3(1, 1, 1);
        col.scale.transform.localEulerAngles = new Vector3(0, 0, 0);
        if (scaleSelectedItem)
        {
            UIProximityScale scale = col.scale.AddComponent<UIProximityScale>();
            scale.minScale =  new Vector3(.4f, .4f, .4f);
            scale.maxScale =  new Vector3(1.0f, 1.0f, 1.0f);
            scale.minScaleDistance = 1.0f;
            scale.proximityAxis = UIProximityScale.ProximityAxis.X;
            scale.proximityObject = center;
        }

        col.pivot.name = "Column " + (columns.Count - 1);
        col.pivot.transform.parent = col.scale.transform;
        col.pivot.transform.localPosition = new Vector3(0, 0);
        col.pivot.transform.localScale = new Vector3(1, 1, 1);
        col.pivot.transform.localEulerAngles = new Vector3(0, 0, 0);

        return columns.Count - 1;
    }

    /// <summary>
    /// Add a new item instance to table as the last one in the specified column (being a child of the column).
    /// When item is added the table must be repositioned with <see cref="RepositionAll(bool)"/>.
    /// </summary>
    public int AddItem(GameObject itemInstance, int column, object itemId)
    {
        if (column < 0 || column >= columns.Count)
        {
            Debug.LogError(gameObject.name + " UIXTable.AddItem wrong column");
            return -1;
        }

        TableColumn col = columns[column];

        TableRow newRow = new TableRow();
        col.rows.Add(newRow);

        newRow.entryTransform = itemInstance.transform;
        newRow.entryId = itemId;

        //cache the colliders of item
        newRow.collidersActive = true;
        // Colliders are cached only when activeColliderColumns is set. Otherwise entryColliders
        // stays null and Standard mode toggles nothing for this row.
        if (activeColliderColumns != null && activeColliderColumns.Length > 0)
        {
            newRow.entryColliders = itemInstance.GetComponentsInChildren<Collider>();
        }

        itemInstance.transform.parent = col.pivot.transform;
        // Rows are laid out spacingY apart by index; RepositionAll later rewrites the same
        // positions.
        itemInstance.transform.localPosition = new Vector3(0, spacingY * (col.rows.Count - 1), 0);
        itemInstance.transform.localScale = new Vector3(1, 1, 1);
        itemInstance.transform.localEulerAngles = new Vector3(0, 0, 0);

        if (scaleSelectedItem)
        {
            UIProximityScale scale = itemInstance.AddComponent<UIProximityScale>();
            scale.minScale = new Vector3(.5f, .5f, .5f);
            scale.maxScale = new Vector3(1.0f, 1.0f, 1.0f);
            scale.minScaleDistance = .2f;
            scale.proximityAxis = UIProximityScale.ProximityAxis.Y;
            scale.proximityObject = center;
        }

        return col.rows.Count - 1;
    }

    /// <summary>
    /// Clears the table. All column and row instances are destroyed.
    /// </summary>
    public void Clear()
    {
        // The TableColumn overload does not modify the list, so iterating while calling it is
        // allowed; the list is emptied afterwards.
        foreach (TableColumn col in columns)
        {
            RemoveColumn(col);
        }
        columns.Clear();

        selectedCol = 0;
        // Returns the pivot to the center so columns added later start unscrolled.
        if (pivot != null && center != null)
            pivot.position = center.position;
    }

    /// <summary>
    /// Find item instance with given item id.
    /// </summary>
    /// <param name="itemId">Unique identifier of the item. This is unique within the table, but not necessarily beyond.</param>
    /// <param name="col">Return value of the first containing column.</param>
    /// <param name="row">Return value of the first row within the column.</param>
    public bool Find(object itemId, ref int col, ref int row)
    {
        for (int c = 0; c < columns.Count; ++c)
        {
            TableColumn column = columns[c];
            for (int r = 0; r < column.rows.Count; ++r)
            {
                // Searches column by column and returns the first match, using the stored id's
                // Equals.
                if (column.rows[r].entryId.Equals(itemId))
                {
                    col = c;
                    row = r;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the total count of added columns.
    /// </summary>
    public int GetColumnsCount()
    {
        return columns.Count;
    }

    public object GetItemId(int column, int row)
    {
        if (column >= 0 && column < columns.Count &&
            row >= 0 && row < columns[column].rows.Count)
            return columns[column].rows[row].entryId;
        else
            return null;
    }

    public GameObject GetItemInstance(object itemId)
    {
        int col = 0;
        int row = 0;
        if (Find(itemId, ref col, ref row))
        {
            return columns[col].rows[row].entryTransform.gameObject;
        }
        else return null;
    }

    public GameObject GetItemInstance(int col, int row)
    {
        if (col < this.GetColumnsCount() && row < this.GetRowCount(col))
        {
            return columns[col].rows[row].entryTransform.gameObject;
        }
        else return null;
    }


    /// <summary>
    /// Counts the total number of entries/rows in given column.
    /// </summary>
    public int GetRowCount(int column)
    {
        if (column >= 0 && column < columns.Count)
            return columns[column].rows.Count;
        else
            return 0;
    }

    /// <summary>
    /// Index of the currently selected column
    /// </summary>
    /// <returns>The selected column.</returns>
    public int GetSelectedColumn()
    {
        return selectedCol;
    }

    /// <summary>
    /// In case you have added id's for the row items. Item id must be unique within the table, but not necessarily beyond.
    /// </summary>
    public object GetSelectedItemId()
    {
        if (selectedCol >= 0 && selectedCol < columns.Count &&
           columns[selectedCol].selection >= 0 && columns[selectedCol].selection < columns[selectedCol].rows.Count)
            return columns[selectedCol].rows[columns[selectedCol].selection].entryId;
        else return null;
    }

    /// <summary>
    /// Return the currently selected column and row within the column.
    /// </summary>
    public void GetSelection(ref int column, ref int selection)
    {
        column = selectedCol;
        if(selectedCol >= 0 && selectedCol < columns.Count)
            selection = columns[selectedCol].selection;
    }

    /// <summary>
    /// Can be used to set colliders active/not active for given row
    /// </summary>
    private void SetCollidersActive(TableRow row, bool collidersActve)
    {
        // Acts only on a change, so collidersActive must mirror the real state; AddItem starts it
        // as true.
        if(row.collidersActive != collidersActve)
        {
            row.collidersActive = collidersActve;
            if (colliderManagementType == ColliderManagementType.Standard)
            {
                Collider[] containedColliders = row.entryColliders;
                if (containedColliders != null && containedColliders.Length > 0)
                {
                    for (int i = 0; i < containedColliders.Length; ++i)
                    {
                        if (containedColliders[i] != null)
                            containedColliders[i].enabled = collidersActve;
                    }
                }
            }
            else
            {
                // DontRequireReceiver lets items without an EnableColliders handler pass silently.
                row.entryTransform.BroadcastMessage("EnableColliders", collidersActve, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Set the item in column to selected and position the columns to view it (optionaly with animation)
    /// If the selected column is changed, <see cref="RepositionAll(bool)"/> is called.
    /// </summary>
    public void SetSelection(int column, int selection, bool animate = true)
    {
        if (ColumnMin > -1 && column < ColumnMin)
            column = ColumnMin;
        // The clamps apply only when the bounds are set; ColumnMax takes effect only when it is
        // greater than ColumnMin. The last selectable index is Count - ColumnMax, so 10 columns
        // with ColumnMax 2 allow up to column 8.
        if (ColumnMax > ColumnMin && column > columns.Count - ColumnMax)
            column = Mathf.Max(0, columns.Count - ColumnMax);

        // Any index still out of range falls back to 0, including when there are no columns. In
        // that case the guard below skips the row clamping.
        selectedCol = (column < 0 || column >= columns.Count) ? 0 : column;

        if (selectedCol < columns.Count)
        {
            TableColumn newSelection = columns[selectedCol];

            if (RowMin != -1 && selection < RowMin)
                selection = RowMin;
            if (RowMax > RowMin && selection > newSelection.rows.Count - RowMax)
                selection = Mathf.Max(0, newSelection.rows.Count - RowMax);
            // The upper clamp runs before the lower one, so an empty column ends with selection 0
            // rather than -1.
            if (selection >= newSelection.rows.Count)
                selection = newSelection.rows.Count - 1;
            if (selection < 0)
                selection = 0;

            newSelection.selection = selection;
        }

        RepositionAll(animate);

        if (SelectionChangeEvent != null)
            SelectionChangeEvent();
    }

    /// <summary>
    /// Set the visible columns to given indices
    /// </summary>
    public void SetVisibleColumns(ref int[] columns)
    {
        // Stores the caller's array itself, so later changes to that array show up here.
        visibleColumns = columns;
    }

    /// <summary>
    /// Creates the columns pivot and hides the scroll arrows.
    /// </summary>
    void Start()
    {
        if (center == null)
        {
            center = this.transform;
        }

        if (pivot == null)
        {
            GameObject cgo = new GameObject("Columns");
            pivot = cgo.transform;
            pivot.parent = this.transform;
            pivot.position = center.position;
            pivot.localScale = new Vector3(1, 1, 1);
            pivot.localEulerAngles = new Vector3(0, 0, 0);
            
            pivotX = pivot.localPosition.x;
        }

        if (leftScrollArrow != null)
        {
            leftScrollArrow.DismissImmediate();
        }

        if (rightScrollArrow != null)
        {
            rightScrollArrow.DismissImmediate();
        }
    }

    /// <summary>
    /// Update each UIXTable.TableColumn.pivot instance and their item instances for correct visibility state.
    /// </summary>
    public void UpdateItemState()
    {
        //visibility
        if (visibleColumns != null && visibleColumns.Length > 0)
        {
            for (int i = 0; i < columns.Count; i++)
            {
                TableColumn col = columns[i];
                col.pivot.SetActiveRecursively(true);
            }
        }
    }

    /// <summary>
    /// May be called to force updates on the positioning of all items, for instance in a position in a slide animation or all
    /// positions with an annimation.
    /// Will also call <see cref="UpdateItemState()"/>.
    /// </summary>
    protected void RepositionAll(bool animate = true)
    {
        if (columns.Count == 0)
            return;

        UpdateItemState();

        for (int c = 0; c < columns.Count; ++c)
        {
            // An inactive object would not run a spring, so it is placed directly; otherwise it
            // animates independent of time scale.
            if (columns[c].scale.active && animate)
                SpringPosition.Begin(columns[c].scale, new Vector3(spacingX * c, 0, 0), 13).ignoreTimeScale = true;
            else
                columns[c].scale.transform.localPosition = new Vector3(spacingX * c, 0, 0);
        }

        Vector3 p = pivot.localPosition;
        // Shifts the pivot left by whole column widths so the selected column lands at the rest
        // position. For example, spacingX 100 and selectedCol 2 put the pivot at pivotX - 200.
        p.x = pivotX - spacingX * selectedCol;
        if (pivot.gameObject.active && animate)
            SpringPosition.Begin(pivot.gameObject, p, 13);
        else
            pivot.transform.localPosition = p;

        // Only the selected column's rows are re-laid out; other columns keep their row positions.
        TableColumn col = columns[selectedCol];
        for (int i = 0; i < col.rows.Count; ++i)
        {
            TableRow o = col.rows[i];
            Transform t = o.entryTransform;
            if (t.gameObject.active && animate)
                SpringPosition.Begin(t.gameObject, new Vector3(0, spacingY * i, 0), 13).ignoreTimeScale = true;
            else
                t.localPosition = new Vector3(0, spacingY * i, 0);
        }

        p = col.pivot.transform.localPosition;
        // Items sit at +spacingY * index, so moving the column pivot down by the same amount
        // brings the selected row to y 0. For example, spacingY 50 and selection 3 give -150.
        p.y = -spacingY * col.selection;
        if (animate)
            SpringPosition.Begin(col.pivot, p, 13);
        else
            col.pivot.transform.localPosition = p;
    }

    /// <summary>
    /// Remove the column and all its row instances
    /// </summary>
    public void RemoveColumn(int col)
    {
        RemoveColumn(columns[col]);
        columns.RemoveAt(col);

        // If the removed column held the selection or was before its end, the selection moves to
        // the new last column. With no columns left, SetSelection falls back to 0 and
        // repositioning returns early.
        if (selectedCol >= columns.Count)
        {
            SetSelection(columns.Count - 1, 0);
        }

        RepositionAll();
    }

    /// <summary>
    /// Remove the column with the column pivot.
    /// </summary>
    protected void RemoveColumn(TableColumn col)
    {
        foreach (TableRow row in col.rows)
        {
            if (row != null && row.entryTransform != null)
                GameObject.Destroy(row.entryTransform.gameObject);
        }
        col.rows.Clear();

        GameObject.Destroy(col.pivot);
        GameObject.Destroy(col.scale);
    }

    /// <summary>
    /// Remove the column without destroying its row instances.
    /// </summary>
    public void RemoveColumnKeepItems(int col)
    {
        RemoveColumnKeepItems(columns[col]);
        columns.RemoveAt(col);

        if (selectedCol >= columns.Count)
        {
            SetSelection(columns.Count - 1, 0);
        }
    }

    /// <summary>
    /// Remove the column but keep the item instances.
    /// </summary>
    protected void RemoveColumnKeepItems(TableColumn col)
    {
        foreach (TableRow row in col.rows)
        {
            if (row != null && row.entryTransform != null)
                row.entryTransform.parent = null;
        }
        col.rows.Clear();

        GameObject.Destroy(col.pivot);
        GameObject.Destroy(col.scale);
    }

    /// <summary>
    /// Remove the item instance with given id
    /// </summary>
    public void RemoveItem(object itemId)
    {
        int col = 0;
        int row = 0;
        if (Find(itemId, ref col, ref row))
        {
            RemoveItem(col, row);
        }
    }

    /// <summary>
    /// Remove the given entry in the given column
    /// </summary>
    public void RemoveItem(int col, int row)
    {
        if (col < columns.Count)
        {
            TableColumn column = columns[col];
            if (column.rows.Count > row)
            {
                GameObject.Destroy(column.rows[row].entryTransform.gameObject);
                column.rows.RemoveAt(row);

                // Removing a row above the selection shifts later rows up, so decrementing keeps
                // the same item selected.
                if (row < column.selection)
                    column.selection--;

                // Removing the last row moves the selection to the new last row, or to 0 when the
                // column is empty.
                if (column.rows.Count <= row)
                {
                    column.selection = column.rows.Count - 1;
                    if(column.selection < 0)
                        column.selection = 0;
                }
            }
            RepositionAll();
            if (SelectionChangeEvent != null)
                SelectionChangeEvent();
        }
    }

    /// <summary>
    /// Remove the currently selected row item
    /// </summary>
    public void RemoveSelectedItem()
    {
        // Needs at least one column, because selectedCol indexes the list directly.
        RemoveItem(selectedCol, columns[selectedCol].selection);
    }

    /// <summary>
    /// Replace item id with given new id
    /// </summary>
    public void ReplaceItemId(object itemId, object replacementId)
    {
        int col = 0;
        int row = 0;
        if (Find(itemId, ref col, ref row))
        {
            columns[col].rows[row].entryId = replacementId;
        }
    }
    private void LateUpdate()
    {
        UpdateScrollBars();
    }

    /// <summary>
    /// Update the table's scroll bar positions based on current state
    /// </summary>
    protected void UpdateScrollBars()
    {
        if (scrollBarX != null)
        {

            int colCount = columns.Count;
            if (ColumnMin > -1 && ColumnMax > ColumnMin)
                colCount = Mathf.Max(0, colCount - ColumnMax - ColumnMin + 1);

            bool xEnable = scrollX && columns.Count > 1 && colCount > 1;
            if (scrollBarX.gameObject.active != xEnable)
                scrollBarX.gameObject.SetActiveRecursively(xEnable);
            if (xEnable)
            {
                scrollBarX.barSize = 1.0f / colCount;

                // The offset scrolled from the rest position, less the ColumnMin columns, divided
                // by the span of the selectable columns gives 0..1. For example, with spacingX
                // 100, pivotX 0, ColumnMin 1 and 8 positions, column 4 gives (400 - 100) / 700 ≈
                // 0.43. The divisor is nonzero only because xEnable requires colCount > 1.
                float x = Mathf.Abs(pivot.localPosition.x) - Mathf.Abs(pivotX);
                if (ColumnMin > -1)
                    x -= spacingX * ColumnMin;

                scrollBarX.scrollValue = x / (spacingX * (colCount - 1));
            }
        }
        if (scrollBarY != null && columns.Count > 0)
        {

            TableColumn sel = columns[selectedCol];

            int rowCount = sel.rows.Count;
            if (RowMin > -1 && RowMax > RowMin)
                rowCount = Mathf.Max(0, rowCount - RowMax - RowMin + 1);

            bool yEnable = scrollY && sel.rows.Count > 1 && rowCount > 1;
            if (scrollBarY.gameObject.active != yEnable)
                scrollBarY.gameObject.SetActiveRecursively(yEnable);
            if (yEnable)
            {
                scrollBarY.barSize = 1.0f / rowCount;
                float y = sel.pivot.transform.localPosition.y;
                if (RowMin > -1)
                    y -= -spacingY * RowMin;
                
                // The column pivot sits at -spacingY * selection, so dividing by the negative span
                // gives a positive fraction. For example, spacingY 50, 5 rows, RowMin -1 and
                // selection 2 give -100 / -200 = 0.5.
                scrollBarY.scrollValue = y / (-spacingY * (rowCount - 1));
            }
        }
        if (leftScrollArrow != null)
        {
            int min = 0;
            // The left arrow hides at the first selectable column, which is ColumnMin when it is
            // set.
            if (ColumnMin >= 0)
                min = ColumnMin;
            if (selectedCol > min)
            {
                if (leftScrollArrow.Dismissed())
                {
                    leftScrollArrow.BringIn();
                }
            }
            else
            {
                if (!leftScrollArrow.Dismissed())
                {
                    leftScrollArrow.Dismiss();
                }
            }
        }

        if (rightScrollArrow != null)
        {
            // Uses the same end bound as SetSelection, so the right arrow shows only while a
            // further column is selectable.
            int max = columns.Count - 1;
            if (ColumnMax >= 0)
                max = columns.Count - ColumnMax;
            if (selectedCol < max)
            {
                if (rightScrollArrow.Dismissed())
                {
                    rightScrollArrow.BringIn();
                }
            }
            else
            {
                if (!rightScrollArrow.Dismissed())
                {
                    rightScrollArrow.Dismiss();
                }
            }
        }
    }

    /// <summary>
    /// Drag event. Until a direction is decided the touch movement is measured;
    /// afterwards the table or the column(s) follow the drag.
    /// </summary>
    /// <param name="delta">Delta of finger drag move since last look.</param>
    public void OnDrag(Vector2 delta)
    {
        if (columns.Count == 0)
            return;

        // Uses world coordinates, the same space as touchThreshold and firstTouch.
        Vector2 touchPos = UICamera.currentCamera.ScreenToWorldPoint(UICamera.lastTouchPosition);

        Vector2 dragDif = touchPos - lastTouch;
        lastTouch = touchPos;

        speedX = Mathf.Lerp(speedX, dragDif.x / Time.fixedDeltaTime, 0.5f);
        speedY = Mathf.Lerp(speedY, dragDif.y / Time.fixedDeltaTime, 0.5f);
        speedX = delta.x;
        speedY = delta.y;

        switch (scrollMode)
        {
            case ScrollMode.None:
                {
                    // Nothing moves until one axis passes touchThreshold, measured in world units
                    // from the press point. When both axes pass, horizontal wins, and the mode
                    // stays locked until release.
                    float xDif = Mathf.Abs(lastTouch.x - firstTouch.x);
                    float yDif = Mathf.Abs(lastTouch.y - firstTouch.y);

                    if(xDif <= touchThreshold){
                        if (yDif > touchThreshold)
                            scrollMode = ScrollMode.Vertical;
                    }
                    else
                    {
                        scrollMode = ScrollMode.Horizontal;
                    }

                    break;
                }

            case ScrollMode.Horizontal:
                {
                    // Horizontal scrolling
                    if (scrollX)
                    {
                        Vector3 pos = pivot.localPosition;
                        pos.x += delta.x;
                        pivot.localPosition = pos;

                        // Disables any running snap spring so it does not pull against the finger;
                        // release starts a new one.
                        SpringPosition sp = pivot.gameObject.GetComponent<SpringPosition>();
                        if (sp != null)
                        {
                            sp.enabled = false;
                        }
                    }

                    break;
                }

            case ScrollMode.Vertical:
                {
                    // Vertical scrolling
                    if (scrollY)
                    {
                        if (RowSelection == false)
                        {
                            Transform pt = columns[selectedCol].pivot.transform;
                            Vector3 pos = pt.localPosition;
                            pos.y += delta.y;
                            pt.localPosition = pos;

                            SpringPosition sp = columns[selectedCol].pivot.GetComponent<SpringPosition>();
                            if (sp != null)
                            {
                                sp.enabled = false;
                            }
                        }
                        else
                        {
                            foreach (TableColumn col in columns)
                            {
                                Transform pt = col.pivot.transform;
                                Vector3 pos = pt.localPosition;
                                pos.y += delta.y;
                                pt.localPosition = pos;

                                SpringPosition sp = col.pivot.GetComponent<SpringPosition>();
                                if (sp != null)
                                {
                                    sp.enabled = false;
                                }
                            }
                        }
                    }
                    break;
                }
        }

    }

    /// <summary>
    /// Start of touch, or end, where we understand what was the direction of the user gesture.
    /// </summary>
    public void OnPress(bool pressed)
    {
        if (pressed)
        {
            // Remove all momentum on touch
            speedX = speedY = 0f;
            // Clears momentum so an earlier flick does not bias the snap, and stores the press
            // point for the direction threshold.
            firstTouch = lastTouch = UICamera.currentCamera.ScreenToWorldPoint(UICamera.lastTouchPosition);
        }
        else
        {
            bool changedSelection = false;

            if (scrollMode == ScrollMode.Horizontal && scrollX)
            {
                if (columns.Count == 0)
                    return;

                //Find closest column to table center
                int closestColumnToCenter = 0;
                float closestDistance = float.MaxValue;
                int colNum = 0;

                foreach (TableColumn col in columns)
                {
                    // Measures the column's offset from the rest position, pushed ahead by the
                    // last drag delta times speedCoeff so that a flick snaps further. For example,
                    // a delta of 4 with coeff 25 acts as 100 units of travel.
                    float absDist = Mathf.Abs(col.scale.transform.localPosition.x + pivot.localPosition.x - (pivotX) + speedX * speedCoeff);
                    if (absDist < closestDistance)
                    {
                        closestColumnToCenter = colNum;
                        closestDistance = absDist;
                    }
                    colNum++;
                }

                int origSelectedCol = selectedCol;
                // Carries the old column's row index over to the new column, where SetSelection
                // clamps it to that column's rows.
                SetSelection(closestColumnToCenter, columns[selectedCol].selection);
                if (selectedCol != origSelectedCol)
                    changedSelection = true;
                
                Vector3 target = pivot.localPosition;
                // The target is derived from the column's own x, so the pivot settles exactly on
                // it even if the drag left it in between.
                target.x = (pivotX) - columns[selectedCol].scale.transform.localPosition.x;
                //make sure it is settled to the items natural position
                SpringPosition.Begin(pivot.gameObject, target, 13).ignoreTimeScale = true;
            }
            else if (scrollMode == ScrollMode.Vertical && scrollY)
            {
                if (columns.Count == 0 || columns[selectedCol].rows.Count == 0)
                    return;

                TableColumn selColumn = columns[selectedCol];

                //Find item closest to top
                int closestRowToCenter = 0;
                float closestDistance = float.MaxValue;
                            
                for(int rw = 0; rw < selColumn.rows.Count; ++rw)
                {
                    TableRow row = selColumn.rows[rw];

                    // The row's height relative to the center is item y plus column pivot y, with
                    // the same momentum projection as the horizontal case.
                    float absDist = Mathf.Abs(row.entryTransform.localPosition.y + selColumn.pivot.transform.localPosition.y + speedY * speedCoeff);
                    if (absDist < closestDistance)
                    {
                        closestRowToCenter = rw;
                        closestDistance = absDist;
                    }
                }

                int origSelection = selColumn.selection;
                // SetSelection already repositions and raises SelectionChangeEvent;
                // changedSelection adds the item-state update.
                SetSelection(selectedCol, closestRowToCenter);
                if (selColumn.selection != origSelection)
                    changedSelection = true;

                Vector3 target = selColumn.pivot.transform.localPosition;
                // The target is the negated item y, which puts the selected item at the center,
                // matching RepositionAll.
                target.y = -selColumn.rows[selColumn.selection].entryTransform.localPosition.y;

                // With RowSelection every column pivot springs to the same y, so all rows stay
                // aligned.
                if (RowSelection)
                {
                    foreach(TableColumn col in columns)
                    {
                        SpringPosition.Begin(col.pivot, target, 13).ignoreTimeScale = true;
                    }
                }
                else
                {
                    SpringPosition.Begin(selColumn.pivot, target, 13).ignoreTimeScale = true;
                }
            }

            if(changedSelection)
            {
                UpdateItemState();
                if (SelectionChangeEvent != null)
                    SelectionChangeEvent();
            }
        }

        // Resets on both press and release so the next drag measures its direction afresh.
        scrollMode = ScrollMode.None;
    }
}
