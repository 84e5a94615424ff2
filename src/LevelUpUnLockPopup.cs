/*
 * Drives a level-up popup that either previews a function or reward coming at the next level or
 * announces one that has just unlocked. It fills the popup's label, icon and title from an
 * UnlockPopupData. Start caches child objects by their position in the hierarchy, so ShowPopup
 * depends on Start having run and on the prefab keeping that child order. Confirm passes the
 * stored reward to the data's callback, but only after a two-second timer that is started for the
 * unlocked state.
 */
using System.Collections;
using BrireRel;
using UnityEngine;

public class LevelUpUnLockPopup : MonoBehaviour
{
    /// <summary>
    /// Fetched from the shared factory on every access, not cached in a field.
    /// </summary>
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    private UnlockPopupData nowUnlockPopupData;
    private GameObject levelUpPopupPanel;
    private UISprite unlockIcon;

    private UILabel des;
    private UISprite rewardSprite;

    private UnlockFunctionService unlockFunction;

    private GameObject signUnlock;
    private GameObject signLock;

    private UILabel unlockDes;

    private void Start()
    {
        // The indexes follow the prefab layout: child 1/0 holds the unlock sign (0), lock sign
        // (1), icon (2) and name label (3).
        levelUpPopupPanel = transform.GetChild(0).gameObject;
        des = levelUpPopupPanel.transform.GetChild(0).GetComponent<UILabel>();

        unlockDes = levelUpPopupPanel.transform.GetChild(1).GetChild(0).GetChild(3).GetComponent<UILabel>();
        unlockIcon = levelUpPopupPanel.transform.GetChild(1).GetChild(0).GetChild(2).GetComponent<UISprite>();
        rewardSprite = levelUpPopupPanel.transform.Find("3_Sprite").GetComponent<UISprite>();

        signUnlock = levelUpPopupPanel.transform.GetChild(1).GetChild(0).GetChild(0).gameObject;
        signLock = levelUpPopupPanel.transform.GetChild(1).GetChild(0).GetChild(1).gameObject;

        unlockFunction = JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService();


    }

    /// <summary>
    /// Starts true, so confirm works at once for preview popups, which never start the timer.
    /// </summary>
    private bool isPlayeOver = true;

    private IEnumerator TimeStart()
    {
        isPlayeOver = false;
        yield return new WaitForSeconds(2);
        isPlayeOver = true;
    }


    public void ShowPopup(UnlockPopupData unlockPopupData)
    {
        nowUnlockPopupData = unlockPopupData;
        // In the preview case the text depends on isReward, the reward sprite and both animators
        // are off, the lock sign shows and child 4 is hidden.
        if (unlockPopupData.isClicle)
        {
            if (unlockPopupData.isReward)
            {
                des.text = "REWARD AT\nNEXT LEVEL";
            }
            else
            {
                    des.text = "UNLOCK AT\nNEXT LEVEL";
            }
            rewardSprite.gameObject.SetActive(false);
            signUnlock.SetActive(false);
            signLock.SetActive(true);
            levelUpPopupPanel.transform.GetChild(1).GetChild(0).GetComponent<Animator>().enabled = false;
            levelUpPopupPanel.transform.GetChild(1).GetChild(1).GetComponent<Animator>().enabled = false;
            levelUpPopupPanel.transform.GetChild(4).gameObject.SetActive(false);
        }
        else
        {
            des.text = "";
            rewardSprite.gameObject.SetActive(true);
            signUnlock.SetActive(true);
            signLock.SetActive(false);
            levelUpPopupPanel.transform.GetChild(1).GetChild(0).GetComponent<Animator>().enabled = true;
            levelUpPopupPanel.transform.GetChild(1).GetChild(1).GetComponent<Animator>().enabled = true;
            levelUpPopupPanel.transform.GetChild(4).gameObject.SetActive(true);
            // Started by name, so renaming TimeStart breaks this call. Confirm is ignored until
            // the flag is set back: a click one second after showing does nothing, and one after
            // two seconds closes the popup.
            StartCoroutine("TimeStart");
        }

        unlockDes.text = unlockFunction.GetFunctionName(unlockPopupData.unlockFunctionId);
        // The title depends on isReward alone, so preview and unlocked popups share it.
        if (unlockPopupData.isReward)
        {
            levelUpPopupPanel.transform.GetChild(3).GetChild(0).GetComponent<UILabel>().text = "REWARD";
        }
        else
        {
            levelUpPopupPanel.transform.GetChild(3).GetChild(0).GetComponent<UILabel>().text = "UNLOCK";
        }
        if (unlockPopupData.unlockReward != null)
        {
            // Only type "b900" with a count of exactly 2 gets the doubleChest sprite. "b900" with
            // 3, or no reward at all, falls back to the function's own sprite.
            if (unlockPopupData.unlockReward.rewardType == "b900" &&
                unlockPopupData.unlockReward.rewardNum == 2)
            {
                unlockIcon.spriteName = "doubleChest";
            }
            else
            {
                unlockIcon.spriteName = unlockFunction.GetFunctionSpriteName(unlockPopupData.unlockFunctionId);
            }
        }
        else
        {
            unlockIcon.spriteName = unlockFunction.GetFunctionSpriteName(unlockPopupData.unlockFunctionId);
        }
        levelUpPopupPanel.SetActive(true);
    }


    private void ComfirmClicle()
    {
        // Clicks during the two-second timer are dropped with no side effects, and the popup stays
        // open.
        if (!isPlayeOver)
        {
            return;
        }
        levelUpPopupPanel.gameObject.SetActive(false);
        mAudioService.StopAudio("SFX_UnlockFunction");
        levelUpPopupPanel.SetActive(false);
        // The callback receives the stored reward, which is null when the data carried none.
        if (nowUnlockPopupData.comfirmButtonClicle != null)
        {
            nowUnlockPopupData.comfirmButtonClicle(nowUnlockPopupData.unlockReward);
        }
    }
}
