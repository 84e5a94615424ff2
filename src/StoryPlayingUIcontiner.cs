/*
 * Runs a one-off story screen. Start adjusts its scale on two resolution types, starts the story
 * music and SFX_MosiMima loops, shows the localized StoryWord text and begins a chain of named
 * coroutines. DelayForAnimation freezes MyButton input for 4.2 seconds, then
 * DelayforChangeClickName waits 20 more seconds before pointing this object's MyButton at
 * closestoryui; changelable swaps in the backup label, cancels that wait and points it there at
 * once. closestoryui stops both sounds, hides the children, runs the callback stored by
 * IniteStorePlayingUI and destroys the object 4 seconds later.
 */
using UnityEngine;
using System.Collections;

public class StoryPlayingUIcontiner : MonoBehaviour {
    [SerializeField]
    private GameObject lable;
    [SerializeField]
    private GameObject lableBackup;
    [SerializeField]
    private GameObject SkipButton;
    [SerializeField]
    private UILabel lab_story_effect;

    /// <summary>
    /// Target volumes for the UI background music, the story music and the SFX_MosiMima loop;
    /// StartVoidCtrl sets them and the matching Contr methods apply them.
    /// </summary>
    private float BGM_UIJinx;
    private float BGM_Story;
    private float MosiSFX;

    private System.Action CallBack;
    /// <summary>
    /// Only stores the action; ClosetheStory invokes it with ?. so leaving it unset is allowed.
    /// </summary>
    public void IniteStorePlayingUI(System.Action _CallBack)
    {
        CallBack = _CallBack;
    }

    AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }
    void Start () {
        AlneNorADManager.SetonClickAndBackBth(closestoryui);
        SkipButton.SetActive(false);
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Samsun  ||
            GameGate.sharedInstance.GetResolutionType == ResolutionType.iPX)
        {
            // Dividing by the parent's scale cancels it on x and y, e.g. a parent scale of 0.8
            // turns a local 1 into 1.25, so the world size stays 1; z is left as is.
            var globalScaleX = transform.parent.localScale.x;
            var globalScaleY = transform.parent.localScale.y;
            transform.localScale = new Vector3(transform.localScale.x / globalScaleX, transform.localScale.y / globalScaleY, transform.localScale.z);
        }
        FlurryStatisticsGame.ShowStory_info(0);
        StartVoidCtrl();
        this.lab_story_effect.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("StoryWord");
        SkipButton.SetActive(false);
        // StopCoroutine with a string only stops coroutines started by that same string, which is
        // how every timer here is started, so each stop-then-start pair leaves at most one
        // instance running.
        base.StopCoroutine("DelayForAnimation");
        base.StartCoroutine("DelayForAnimation");
    }

    private void StartVoidCtrl()
    {
        this.BGM_Story = 0.4f;
        this.MosiSFX = 0.1f;
        this.BGM_UIJinx = 0.5f;
        mAudioService.StopAudio("BGM_Story");
        // Both loops start at full volume 1; the lower stored levels take effect only when the
        // Contr methods are called.
        mAudioService.PlayLoopAudio("BGM_Story",1f);
        mAudioService.PlayLoopAudio("SFX_MosiMima",1f);
        

    }
   
    void changelable()
    {
        lable.SetActive(false);
        lableBackup.SetActive(true);
        FlurryStatisticsGame.ShowStory_info(1);
        // Cancelling the 20-second timer means ShowStory_info(2) is not reported once this step is
        // reached.
        base.StopCoroutine("DelayforChangeClickName");
        base.StopCoroutine("DelayforReadStory");
        base.StartCoroutine("DelayforReadStory");
    }
    void closestoryui()
    {
        FlurryStatisticsGame.ShowStory_info(3);
        // Sounds are stopped before the children are hidden and the callback runs.
        this.BGM_MoSiStop();
        this.BGM_StoryStop();
        ClosetheStory();
        base.StopCoroutine("DelayDestroy");
        base.StartCoroutine("DelayDestroy");
    }

    void ClosetheStory()
    {
        // Only the children are hidden; this object stays active so the DelayDestroy coroutine
        // started next can still run.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        base.gameObject.GetComponent<BoxCollider>().enabled = false;
        AlneNorADManager.SetAndBackBthQuitGame();
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(30000, true);
        FlurryStatisticsGame.ChangeName_Click_Btn(0);
        CallBack?.Invoke();
    }

    IEnumerator DelayDestroy()
    {
        yield return new WaitForSeconds(4);
        DestroyImmediate(transform.gameObject);
    }

    IEnumerator DelayForAnimation()
    {
        // isFreeze is static, so every MyButton is frozen, not just this one.
        MyButton.isFreeze = true; 
        yield return new WaitForSeconds(4.2f);
        MyButton.isFreeze = false;
        base.StopCoroutine("DelayforChangeClickName");
        base.StartCoroutine("DelayforChangeClickName");
    }
    IEnumerator DelayforReadStory()
    {
        MyButton.isFreeze = true;
        gameObject.GetComponent<MyButton>().onClickName = "closestoryui";
        yield return new WaitForSeconds(1f);
        MyButton.isFreeze = false;
    }
   
    IEnumerator DelayforChangeClickName()
    {
        // Counting the 4.2 seconds in DelayForAnimation, this fires about 24.2 seconds after Start
        // unless changelable stops it first.
        yield return new WaitForSeconds(20f);
        FlurryStatisticsGame.ShowStory_info(2);
        gameObject.GetComponent<MyButton>().onClickName = "closestoryui";
    }
    //BGM_UIJinxContr
    public void BGM_UIJinxContr()
    {
        mAudioService.SetUIBGMVolume(BGM_UIJinx);
    }
    public void BGM_StoryContr()
    {
        mAudioService.SetVolumeByName("BGM_Story", BGM_Story);
    }
    public void BGM_StoryStop()
    {
        this.mAudioService.StopAudio("BGM_Story");
    }
    public void BGM_MoSiContr()
    {
        mAudioService.SetVolumeByName("SFX_MosiMima", MosiSFX);
    }
    public void BGM_MoSiStop()
    {
        this.mAudioService.StopAudio("SFX_MosiMima");
    }

}
