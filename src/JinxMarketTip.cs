/*
 * Toggles a descriptive label for a market item on each press. Showing types the description in
 * over half a second at font size 18; closing waits one second, then types the label's starting
 * text back at size 35. The isShowing and startClosing flags let a press made during that
 * one-second wait cancel the close.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class JinxMarketTip : MonoBehaviour
{
    private bool showToolDetailTip;

    private bool isShowing;

    private bool startClosing;

    private string targetString = "";

    private string tempString = "";

    private GameObject tipObj;

    private int index;

    private Sequence sequence_TipShow;

    private Sequence sequence_TipHide;

    private string baseString;

    private void Start()
    {
        showToolDetailTip = false;
        isShowing = false;
        startClosing = false;
        // The label is the second child of this object's grandparent, and the grandparent's
        // sibling index selects the description.
        tipObj = transform.parent.parent.GetChild(1).gameObject;
        index = transform.parent.parent.GetSiblingIndex();
        // An index above 4 leaves targetString empty, so the label would type out nothing.
        switch (index)
        {
        case 0:
            targetString = "TEMPORARILY ADDS 100% \nTO YOUR SCORE MULTIPLIER";
            break;
        case 1:
            targetString = "EXTRA COIN ON EACH \nENEMY DEFEATED";
            break;
        case 2:
            targetString = "ABLE TO RECEIVE AN EXTRA \nHIT BEFORE DYING";
            break;
        case 3:
            targetString = "MAKES IT EASIER TO \nLAUNCH A PERFECT HIT";
            break;
        case 4:
            targetString = "SPECIAL TOOL COLLECTION \nFOR YOUR GIRLS";
            break;
        }
        // Captured once so DelayCloseTip can restore the label's starting text.
        baseString = tipObj.GetComponent<UILabel>().text;
    }

    private void OnPress()
    {
        if (showToolDetailTip)
        {
            CloseTip();
            showToolDetailTip = false;
        }
        else
        {
            ShowTip();
            showToolDetailTip = true;
        }
    }

    private void ShowTip()
    {
        // Reopening while the tip is shown and not yet closing only cancels the pending close and
        // keeps the current text.
        if (isShowing && !startClosing)
        {
            StopCoroutine("DelayCloseTip");
            if (sequence_TipHide != null)
            {
                sequence_TipHide.Kill();
            }
            isShowing = true;
            startClosing = false;
            return;
        }
        // Stopping by name works because CloseTip starts the coroutine with the same string.
        StopCoroutine("DelayCloseTip");
        if (sequence_TipHide != null)
        {
            sequence_TipHide.Kill();
        }
        // Clearing the label first makes the string tween reveal targetString from empty.
        tipObj.GetComponent<UILabel>().text = tempString;
        tipObj.GetComponent<UILabel>().fontSize = 18;
        DOTween.To(() => tipObj.GetComponent<UILabel>().text, delegate(string x)
        {
            tipObj.GetComponent<UILabel>().text = x;
        }, targetString, 0.5f).SetEase(Ease.Linear);
        isShowing = true;
        startClosing = false;
    }

    private void CloseTip()
    {
        StartCoroutine("DelayCloseTip");
    }

    private IEnumerator DelayCloseTip()
    {
        yield return new WaitForSeconds(1f);
        // From here until the restore tween ends, a press replays the full show animation instead
        // of cancelling.
        startClosing = true;
        tipObj.GetComponent<UILabel>().text = tempString;
        tipObj.GetComponent<UILabel>().fontSize = 35;
        DOTween.To(() => tipObj.GetComponent<UILabel>().text, delegate(string x)
        {
            tipObj.GetComponent<UILabel>().text = x;
        }, baseString, 0.5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.5f);
        startClosing = false;
        isShowing = false;
    }
}
