/*
 * Builds the contact-us button list from the four names in LabFeedBackBtn under
 * FeedbackListParent. Existing children are reused and missing ones are loaded from the
 * UI/FeedbackBtn prefab. Each button then gets its name, click target, handler name and label key
 * from SetFeedbackButtonInfo and is placed on its own row.
 */
using UnityEngine;

public class FeedbackListController : MonoBehaviour
{
    [SerializeField]
    private GameObject FeedbackListParent;
    public void Inite()
    {
        CreateFeedbackBtnList();
    }
    void CreateFeedbackBtnList()
    {
        // The list is built only when the parent has fewer children than there are names; with
        // four or more children nothing changes.
        if (FeedbackListParent.transform.childCount < LabFeedBackBtn.Length)
        {
            for (int i = 0; i < LabFeedBackBtn.Length; i++)
            {
                if (i < FeedbackListParent.transform.childCount)
                {
                    SetFeedbackButtonInfo(LabFeedBackBtn[i], FeedbackListParent.transform.GetChild(i).gameObject, gameObject);
                    // Row i sits at FirstRowY - EveryRowHigh * i, so row 3 lands at 12 - 58.9 * 3
                    // = -164.7.
                    FeedbackListParent.transform.GetChild(i).transform.localPosition = new Vector3(0, FirstRowY - EveryRowHigh * i, 0);
                    FeedbackListParent.transform.GetChild(i).gameObject.SetActive(true);
                    continue;
                }
                // The callback uses the index passed through the load rather than the loop
                // variable, so each loaded button gets its own name and row.
                ResourceManager.LoadPrefab<GameObject>("UI/FeedbackBtn", (GameObject obj, int index) =>
                {
                    SetFeedbackButtonInfo(LabFeedBackBtn[index], obj, gameObject);
                    obj.transform.localPosition = new Vector3(0, FirstRowY - EveryRowHigh * index, 0);
                    obj.gameObject.SetActive(true);
                }, FeedbackListParent.transform, i);
            }
        }
    }
    void SetFeedbackButtonInfo(string FeedbackBtnName, GameObject GobjFeedbackBtn, GameObject GobjTarget)
    {
        GobjFeedbackBtn.name = FeedbackBtnName;
        GobjFeedbackBtn.GetComponent<MyButton>().target = GobjTarget;
        // onClickName names a method on the target set above, this controller; each case matches
        // one of the empty methods below. A name outside these cases leaves onClickName unchanged.
        switch (FeedbackBtnName)
        {
            case "CustomerService_AI":
                GobjFeedbackBtn.GetComponent<MyButton>().onClickName = "TalkToAIService";
                break;
            case "CustomerService_Human":
                GobjFeedbackBtn.GetComponent<MyButton>().onClickName = "TalkToHumanService";
                break;
            case "OperationalActivities":
                GobjFeedbackBtn.GetComponent<MyButton>().onClickName = "OperationalActivities";
                break;
            case "FAQ":
                GobjFeedbackBtn.GetComponent<MyButton>().onClickName = "FAQ";
                break;
        }
        // The label is found at the third child of child 0, so the prefab must keep that layout;
        // its key is CONTACT_US_ plus the button name.
        GobjFeedbackBtn.transform.GetChild(0).GetChild(2).GetComponent<JinxLocalizationUIShow>().KEY = "CONTACT_US_" + FeedbackBtnName;
    }
    float FirstRowY = 12f;
    float EveryRowHigh = 58.9f;
    string[] LabFeedBackBtn = new string[]
    {
        "CustomerService_AI",
        "CustomerService_Human",
        "OperationalActivities",
        "FAQ",
    };
    void TalkToAIService()
    {

    }
    void TalkToHumanService()
    {

    }
    void OperationalActivities()
    {
    }
    void FAQ()
    {

    }
}
