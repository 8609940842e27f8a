/*
 * A recycling NGUI list for rank rows that hands each reused row, with its negated real index, to
 * EventRankPanelActiveController.RefreshRankRow. It can also jump the view toward a given row.
 */
using UnityEngine;

public class EventRankListWrapContent : UIWrapContent
{
    private EventRankPanelActiveController eventRankPanelActiveController;
    private UIPanel mPanel;
    private int mChildrenCount;

    protected virtual void Start()
    {
        base.Start();
        this.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnRefreshItem);
        // The controller is looked up four levels up; if none is found, rows are never filled.
        this.eventRankPanelActiveController = base.transform.parent.parent.parent.parent.GetComponent<EventRankPanelActiveController>();
        this.mPanel = NGUITools.FindInParents<UIPanel>(base.gameObject);
        // The count is captured once at Start; UiWrapWithLong divides by it, so zero children
        // throw DivideByZeroException.
        this.mChildrenCount = transform.childCount;
    }

    public void OnRefreshItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (this.eventRankPanelActiveController != null)
        {
            this.eventRankPanelActiveController.RefreshRankRow(go, -realIndex);
        }
        
    }

    public void UiWrapWithLong(int disindex)
    {
        // Example: with 10 children and disindex 25, the view shifts by 20 items and wrap = 25 /
        // 10 = 2. With disindex 30, 30 % 10 == 0 gives wrap = 2.
        int wrapTimes = disindex - mChildrenCount / 2;
        mPanel.transform.localPosition += new Vector3(0, wrapTimes * itemSize, 0);
        mPanel.clipOffset += new Vector2(0, -wrapTimes * itemSize);
        int wrap = 0;
        if (disindex % mChildrenCount == 0)
        {
            wrap = disindex / mChildrenCount - 1;
        }
        else
        {
            wrap = disindex / mChildrenCount;
        }
        for (int i = 0; i < wrap; i++)
        {
            this.WrapContent();
        }
    }
}
