/*
 * Runs a control-feel test panel: a slider picks a feel level that is saved locally and passed to
 * InputManager, and directional input read in Update nudges a test ball out and back.
 * ShowShowGanControl loads or defaults the level and sets the slider through the bound
 * sliderValue, which Init wires to the slider, so Init must run first. The CanInputMove and
 * isInite flags gate input, which is ignored during setup and while a ball move plays. CloseWindow
 * stops the move, clears the test flag on InputManager, hides the panel and runs the close
 * callback.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class VwDialogs4ShouGanControl : MonoBehaviour
{
    [SerializeField] private GameObject TestBall;
    [SerializeField] private GameObject ShouZhi;
    [SerializeField] private UISlider ShouGanSlider;
    [SerializeField] private UILabel LabShouGanValue;
    private EventDelegate eventDelegate;

    private ShouGanConfigService configService
    {
        get { return BrireRel.SingleTon<ShouGanConfigService>.ShareSingleTon; }
    }

    private GameDataLocal gameDataLocal
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal(); }
    }

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    void Update()
    {
        //手感   方案三   只使用摇杆控制时需要判断是否可移动
        if (!isInite && CanInputMove)
        {
            UserInput(InputManager.GetUserInput());
        }
    }

    public void Init()
    {
        ShouGanSlider.numberOfSteps = configService.GetSliderNumberOfSteps();
        eventDelegate = new EventDelegate(this, "SliderOnMove");
        ShouGanSlider.onChange.Add(eventDelegate);
        ShouGanSlider.onDragFinished = SliderFinishMove;
        sliderValue.AddEvent(OnChangeSliderValue);
    }

    void OnChangeSliderValue(float value)
    {
        ShouGanSlider.value = value;
    }

    public void ShowShowGanControl(System.Action onCloseWindow)
    {
        isInite = true;
        OnCloseWindow = onCloseWindow;
        InputManager.IsInTestShouGan = true;
        int sliderValue = gameDataLocal.GetShouGanLevel();
        // A negative stored level means none was saved, so the config's best index is used and
        // saved.
        if (sliderValue < 0)
        {
            sliderValue = configService.GetBestIndex();
            gameDataLocal.SetShouGanLevel(sliderValue);
        }

        LabShouGanValue.text = sliderValue.ToString();
        Debug.Log("ShouGanLevel==="+sliderValue);
        // Inverse of the mapping in SliderOnMove: with 10 steps, level 4 gives 3 × 1/9 ≈ 0.333,
        // which maps back to round(3) + 1 = 4.
        this.sliderValue.Value = (sliderValue - 1) * (1f / (ShouGanSlider.numberOfSteps - 1));;
        // Set after the slider value so input is re-enabled even if SliderOnMove cleared it while
        // isInite was true.
        CanInputMove = true;
        ShouZhi.SetActive(true);
        TestBall.GetComponent<TweenScale>().enabled = true;
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
        isInite = false;
        gameObject.SetActive(true);
    }

    void SliderOnMove()
    {
        if (isInite)
        {
            CanInputMove = false;
        }

        //数据存储
        //当前位置-最小位置
        //--------------------
        //最大位置-最小位置
        var curLevel = Mathf.RoundToInt(ShouGanSlider.value * (ShouGanSlider.numberOfSteps - 1)) + 1;
        gameDataLocal.SetShouGanLevel(curLevel);
        InputManager.SetShouGanValue(configService.GetShouGanValue(curLevel));
        LabShouGanValue.text = curLevel.ToString();
        mAudioService.PlayYinXiao("SFX_SLIDER");
    }

    void SliderFinishMove()
    {
        CanInputMove = true;
    }

    void UserInput(int Input)
    {
        // Codes 0 to 3 move left, right, up and down by 75 units; any other code does nothing.
        Vector3? MoveVec = Input switch
        {
            0 => new Vector3(-75, 0, 0), //左
            1 => new Vector3(75, 0, 0),
            2 => new Vector3(0, 75, 0), //上
            3 => new Vector3(0, -75, 0),
            _ => null
        };

        if (MoveVec.HasValue)
        {
            // Any running move coroutine is cancelled before the next one starts.
            StopTweenTestBollCoroutine();
            TweenTestBollCoroutine = StartCoroutine(TweenTestBoll(MoveVec.Value));
        }
    }

    private bool CanInputMove = true;
    private Coroutine TweenTestBollCoroutine;
    private bool isInite = true;
    BindableProperty<float> sliderValue = new BindableProperty<float>(true, 0);
    IEnumerator TweenTestBoll(Vector3 MoveVec)
    {
        // The first move hides the finger hint and stops the ball's pulsing, resetting its scale.
        if (ShouZhi.activeSelf)
        {
            ShouZhi.SetActive(false);
            TestBall.GetComponent<TweenScale>().enabled = false;
            TestBall.transform.localScale = Vector3.one;
        }

        CanInputMove = false;
        // SetUpdate(true) and waiting on real time keep the 0.08 s move out and 0.03 s move back
        // running even when the time scale is slowed or zero.
        TestBall.transform.DOLocalMove(MoveVec, 0.08f).SetUpdate(true);
        float endPauseTime = Time.realtimeSinceStartup + 0.08f; //等待时间
        yield return new WaitWhile(() => Time.realtimeSinceStartup < endPauseTime);
        TestBall.transform.DOLocalMove(new Vector3(0, 0, 0), 0.03f).SetUpdate(true);
        // Input is re-enabled as soon as the return tween starts, not after it ends.
        CanInputMove = true;
    }

    public void CloseWindow()
    {
        StopTweenTestBollCoroutine();
        InputManager.IsInTestShouGan = false;
        CanInputMove = false;
        gameObject.SetActive(false);
        OnCloseWindow?.Invoke();
    }

    void StopTweenTestBollCoroutine()
    {
        //按键监听页面结束
        if (TweenTestBollCoroutine != null)
        {
            StopCoroutine(TweenTestBollCoroutine);
            TweenTestBollCoroutine = null;
        }
    }

    private System.Action OnCloseWindow;
}
