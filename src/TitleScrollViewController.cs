/*
 * Keeps a category title sticky while a scroll list moves, by reparenting the title according to
 * this section's world Y. The sibling sections are named "0" to "3". Each section's title is its
 * child 4, and anotherTitle is the previous section's title. Each frame, Update finds which Y band
 * the section is in and moves titles between this section, a neighbour section and a fixed
 * container (child 2 of the great-grandparent). Flags make each move happen once per entry into a
 * band.
 */
using UnityEngine;

public class TitleScrollViewController : MonoBehaviour
{
    /// <summary>
    /// IsStartStayInTop is true while the title is parked in the fixed container.
    /// IsPushAnotherTitle is true once the previous title has been pulled in during the current
    /// visit to the lowest band.
    /// </summary>
    private bool IsStartStayInTop = false;
    private bool IsPushAnotherTitle = false;
    private bool topOut; // * 分类滑到最顶端时，分类按钮移动到最上层
    private bool isReturnStayInTop; // * 分类滑回最顶端时，分类按钮不移动到最上层
    private GameObject title;
    private GameObject anotherTitle;
    // Start is called before the first frame update
    void Start()
    {
        IsStartStayInTop = false;
        IsPushAnotherTitle = false;
        topOut = false;
        isReturnStayInTop = false;
        // The hierarchy must give this section at least five children, because the title is taken
        // from index 4.
        title = this.transform.GetChild(4).gameObject;
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.RESET_TITLE_SCROLL_VIEW);

        // Section "0" has no previous title. Any name other than "0", "1" or "2" is treated as
        // section "3", which takes sibling 2's title.
        if (this.gameObject.name == "0")
        {
            anotherTitle = null;
        }
        else if (this.gameObject.name == "1")
        {
            anotherTitle = this.transform.parent.GetChild(0).GetChild(4).transform.gameObject;
        }
        else if (this.gameObject.name == "2")
        {
            anotherTitle = this.transform.parent.GetChild(1).GetChild(4).transform.gameObject;
        }
        else
        {
            anotherTitle = this.transform.parent.GetChild(2).GetChild(4).transform.gameObject;
        }
    }

    void ResetTitleScrollView()
    {
        IsStartStayInTop = false;
        IsPushAnotherTitle = false;
        topOut = false;
        isReturnStayInTop = false;
        // Puts the title back on its own section at local Y 146.4, the resting place Update also
        // uses, and clears every flag.
        title.transform.parent = this.transform;
        title.transform.localPosition = new Vector3(0f, 146.4f, 0f);
        title.gameObject.SetActive(false);
        title.gameObject.SetActive(true);
    }

    void Update()
    {
        // World Y bands are 3.33–3.41, 3.41–4.1, above 4.1 and below 3.33. The exact boundaries
        // 3.33, 3.41 and 4.1 match no branch, so a frame that lands on one does nothing.
        if (this.transform.position.y > 3.33f && this.transform.position.y < 3.41f)
        {
            if (!IsPushAnotherTitle)
            {
                // The previous section's title is pulled in at local Y 197 only while the fixed
                // container holds at least one child.
                if (this.transform.parent.parent.parent.GetChild(2).transform.childCount > 0 && anotherTitle != null)
                {
                    anotherTitle.transform.parent = this.transform.transform;
                    anotherTitle.transform.localPosition = new Vector3(0f, 197f, 0f);
                    anotherTitle.gameObject.SetActive(false);
                    anotherTitle.gameObject.SetActive(true);
                }
                IsPushAnotherTitle = true;
            }
            // The section has dropped back from the upper band, so the parked title is taken home.
            if (IsStartStayInTop == true)
            {
                title.transform.parent = this.transform;
                title.transform.localPosition = new Vector3(0f, 146.4f, 0f);
                title.gameObject.SetActive(false);
                title.gameObject.SetActive(true);
                IsStartStayInTop = false;
            }
        }
        else if (this.transform.position.y > 3.41f && this.transform.position.y < 4.1f)
        {
            // On first entering the upper band, the title is parked in the fixed container at
            // local Y 379.
            if (!IsStartStayInTop)
            {
                title.transform.parent = this.transform.parent.parent.parent.GetChild(2).transform;
                title.transform.localPosition = new Vector3(0f, 379f, 0f);
                title.gameObject.SetActive(false);
                title.gameObject.SetActive(true);
                IsStartStayInTop = true;
            }
            // topOut is set after the section went above 4.1. Coming back, the title moves onto
            // the next sibling at local Y 197. Sections "2" and "3" both use sibling index 3.
            if (topOut == true)
            {
                if (this.gameObject.name == "0")
                {
                    title.transform.parent = this.transform.parent.GetChild(1).transform;
                }
                else if (this.gameObject.name == "1")
                {
                    title.transform.parent = this.transform.parent.GetChild(2).transform;
                }
                else if (this.gameObject.name == "2")
                {
                    title.transform.parent = this.transform.parent.GetChild(3).transform;
                }
                else
                {
                    title.transform.parent = this.transform.parent.GetChild(3).transform;

                }
                title.transform.localPosition = new Vector3(0f, 197f, 0f);
                title.gameObject.SetActive(false);
                title.gameObject.SetActive(true);
                topOut = false;
            }
            // isReturnStayInTop is armed once Y passes 4 in this band. Dropping back below 4 then
            // parks the title in the container again.
            if (isReturnStayInTop == true && this.transform.position.y < 4)
            {
                if (this.gameObject.name == "3")
                {
                    title.transform.parent = this.transform.parent.parent.parent.GetChild(2).transform;
                }
                else
                {
                    title.transform.parent = this.transform.parent.parent.parent.GetChild(2).transform;
                }
                title.transform.localPosition = new Vector3(0f, 379f, 0f);
                title.gameObject.SetActive(false);
                title.gameObject.SetActive(true);
                isReturnStayInTop = false;
            }
            if (isReturnStayInTop == false && this.transform.position.y > 4)
            {
                isReturnStayInTop = true;
            }
        }
        else if (this.transform.position.y > 4.1f)
        {
            // Above 4.1, the title goes home once and topOut is set. IsPushAnotherTitle is cleared
            // so the previous title can be pulled in again later.
            if (IsStartStayInTop == true && topOut == false)
            {
                title.transform.parent = this.transform;
                title.transform.localPosition = new Vector3(0f, 146.4f, 0f);
                title.gameObject.SetActive(false);
                title.gameObject.SetActive(true);
                topOut = true;
                IsPushAnotherTitle = false;
            }
        }
        else if (this.transform.position.y < 3.33f)
        {
            // Below 3.33, the title is re-homed on every frame, not just once.
            if (IsPushAnotherTitle == true)
            {
                IsPushAnotherTitle = false;
            }
            title.transform.parent = this.transform;
            title.transform.localPosition = new Vector3(0f, 146.4f, 0f);
            title.gameObject.SetActive(true);
        }
    }
}
