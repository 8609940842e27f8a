/*
 * Pages through the children of this transform, which are spaced Globe.list_offset apart, in
 * response to button calls or horizontal pointer drags. Update eases Globe.ListPanel toward
 * -(index × offset + drag delta) and scales the current page and its neighbour between 1 and 2.
 * State is shared through Globe, and UIStage must have filled in ListPanel, list_count and
 * list_offset before Update runs. Every page change posts the team-panel refresh notification.
 */
using UnityEngine;
public class UIStageItemMove : MonoBehaviour {
    private float deltaX;
    /// <summary>
    /// Static so that ReturnHome can clear an open drag when leaving the page.
    /// </summary>
    public static bool isOnDrag = false;
    private float dragStartX;
    /// <summary>
    /// 滑动多少 屏幕的 比例
    /// </summary>
    private const float dragWidth = 0.2f;
    private const float dragSpeed = 0.5f;
    private const float	maxScale = 2.0f;

    /// <summary>
    /// A new drag starts only while this static flag is true.
    /// </summary>
    public static bool dragSwitch;
    private float proportionX;
    void Start()
    {

    }


    /// <summary>
    /// Stops at the last page; at that boundary no change or notification happens.
    /// </summary>
    public void nextPage()
    {
        if (Globe.list_currentIndex < Globe.list_count-1)
        {
            Globe.list_currentIndex++;
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_TEAMPANEL);
        }
    }


    /// <summary>
    /// Stops at page 0; at that boundary no change or notification happens.
    /// </summary>
    public void prevPage()
    {
        if (Globe.list_currentIndex > 0)
        {
            Globe.list_currentIndex--;
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_TEAMPANEL);
        }
    }

    /// <summary>
    /// A drag past the threshold in either direction moves one page, and a shorter drag leaves the
    /// index unchanged so Update eases back. Example with a 1000 px screen: start 600 and end 350
    /// is less than 600 - 200, so the list moves to the next page; end 850 moves to the previous
    /// page.
    /// </summary>
    private void endDrag(float dragEndX)
    {
        isOnDrag = false;
        print("drag end");
        if (dragEndX > dragStartX + Screen.width * dragWidth && Globe.list_currentIndex > 0)
        {
            Globe.list_currentIndex--;
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_TEAMPANEL);
        }
        else if (dragEndX < dragStartX - Screen.width * dragWidth && Globe.list_currentIndex < Globe.list_count - 1)
        {
			Debug.Log("cccc");
            Globe.list_currentIndex++;
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_TEAMPANEL);
        }
        Debug.Log("dragEndX==" + dragEndX + "   dragStartX==" + dragStartX + "     Screen.width*dragWidth==" + Screen.width * dragWidth + "     " + Globe.list_currentIndex + "  " + Globe.list_count);
    }
    void Update()
    {
        // A drag starts on the first frame the primary button is held and ends on the frame it is
        // released.
        if (Input.GetMouseButton(0) && !isOnDrag && dragSwitch)
        {
            isOnDrag = true;
            dragStartX = Input.mousePosition.x;
            print("drag start");
        }
        else if (Input.GetMouseButtonUp(0) && isOnDrag)
        {
            endDrag(Input.mousePosition.x);
        }

        // Half a screen of drag equals one page offset. Example: dragging 250 px left on a 1000 px
        // screen with list_offset 10 gives 250 / 500 × 10 = 5 world units.
        float deltaX = (dragStartX - Input.mousePosition.x) / (Screen.width * 0.5f) * Globe.list_offset;

        // Drag expressed as a multiple of the page-change threshold, so a 200 px drag on a 1000 px
        // screen gives 1.
        proportionX = (dragStartX - Input.mousePosition.x) / (Screen.width * dragWidth);
        // The current page is set to maxScale every frame and then overwritten by one of the
        // branches below.
        transform.GetChild(Globe.list_currentIndex).localScale = new Vector3(maxScale, maxScale, maxScale);
        // While idle, the current page's scale follows how far the panel is from its resting x. At
        // rest the scale is 2, and half a page away it is 1.5. The neighbour gets the
        // complementary share.
        if (isOnDrag == false)
        {
            deltaX = 0;
            float proportionOffset = (-(Globe.list_currentIndex * Globe.list_offset) - Globe.ListPanel.transform.localPosition.x) / Globe.list_offset;
            float minusProportion = 1 - Mathf.Abs(proportionOffset);
            float presentScale = 1 + (maxScale - 1) * (minusProportion);
            presentScale = constraintMinAndMax(presentScale);
            transform.GetChild(Globe.list_currentIndex).localScale = new Vector3(presentScale, presentScale, presentScale);
            // When idle, the direction comes from where the pointer is now relative to the last
            // drag start, so the neighbour being scaled can change as the pointer moves.
            if (dragStartX - Input.mousePosition.x < 0)
            {
                if (Globe.list_currentIndex != 0)
                {
                    float proportionX = 1 - minusProportion;
                    float presentScaleX = 1 + (maxScale - 1) * (proportionX);
                    presentScaleX = constraintMinAndMax(presentScaleX);
                    transform.GetChild(Globe.list_currentIndex - 1).localScale = new Vector3(presentScaleX, presentScaleX, presentScaleX);
                }
            }
            if (dragStartX - Input.mousePosition.x > 0)
            {
                if (Globe.list_currentIndex != Globe.list_count - 1)
                {
                    float proportionX = 1 - minusProportion;
                    float presentScaleX = 1 + (maxScale - 1) * (proportionX);
                    presentScaleX = constraintMinAndMax(presentScaleX);
                    transform.GetChild(Globe.list_currentIndex + 1).localScale = new Vector3(presentScaleX, presentScaleX, presentScaleX);
                }
            }
        }
        else
        {
            // While dragging, the current page shrinks linearly from 2 and the neighbour grows
            // from 1. A drag of half the threshold gives both a scale of 1.5.
            float proportionOffset = Mathf.Abs(proportionX);
            float presentScale = maxScale + (-1 * proportionOffset);
            presentScale = constraintMinAndMax(presentScale);
            transform.GetChild(Globe.list_currentIndex).localScale = new Vector3(presentScale, presentScale, presentScale);
            if (dragStartX - Input.mousePosition.x < 0)
            {
                if (Globe.list_currentIndex != 0)
                {
                    float proportionX = 1 - proportionOffset;
                    float presentScaleX = maxScale + (-1 * proportionX);
                    presentScaleX = constraintMinAndMax(presentScaleX);
                    transform.GetChild(Globe.list_currentIndex - 1).localScale = new Vector3(presentScaleX, presentScaleX, presentScaleX);
                }
            }
            if (dragStartX - Input.mousePosition.x > 0)
            {
                if (Globe.list_currentIndex != Globe.list_count - 1)
                {
                    float proportionX = 1 - proportionOffset;
                    float presentScaleX = maxScale + (-1 * proportionX);
                    presentScaleX = constraintMinAndMax(presentScaleX);
                    transform.GetChild(Globe.list_currentIndex + 1).localScale = new Vector3(presentScaleX, presentScaleX, presentScaleX);
                }
            }
        }
        // Each frame closes a Time.deltaTime × 10 share of the remaining gap, about 17% at 60 fps.
        // Vector3.Lerp clamps t, so a frame longer than 0.1 s snaps straight to the target.
        Globe.ListPanel.transform.localPosition =
            Vector3.Lerp(Globe.ListPanel.transform.localPosition,
                       new Vector3(-(Globe.list_currentIndex * Globe.list_offset + deltaX), Globe.ListPanel.transform.localPosition.y, Globe.ListPanel.transform.localPosition.z), Time.deltaTime * 10);

    }

    /// <summary>
    /// Clamps a scale to the range 1–2. The upper bound is written as 2 directly rather than read
    /// from maxScale.
    /// </summary>
    private float constraintMinAndMax(float ProportionX)
    {
        ProportionX = Mathf.Min(ProportionX, 2.0f);
        ProportionX = Mathf.Max(ProportionX, 1.0f);
        return ProportionX;
    }
}
