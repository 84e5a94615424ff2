/*
 * Turns the first touch's swipe, or a connected game controller's axes, into a direction code each
 * frame (-1 none, 0 left, 1 right, 2 up, 3 down). Update hands each code that
 * curPlay.isCanDoUserInput accepts to the shared Player and reports it to the newbie guide
 * service. LateUpdate then reads the same userInput field to restore normal time scale during a
 * control tip. The swipe threshold is the static ShouGanValue scaled by screen dpi. Touch tracking
 * keeps its start position, finger id and armed flag in statics across frames.
 */
using UnityEngine;
using BrireRel;

public class InputManager : MonoBehaviour
{
    public static void SetShouGanValue(float value)
    {
        ShouGanValue = value;
    }

    private static bool isSwipe;

    /// <summary>
    /// Swipe threshold in pixels: ShouGanValue in inches times dots per inch. With the default
    /// 0.048 on a 320 dpi screen it is 15.36 px.
    /// </summary>
    public static float minSwipeDist
    {
        get
        {
            return ShouGanValue * Screen.dpi;
        }
    }

    private static Vector2 fingerStartPos;


    public static bool IsInTestShouGan = false;

    /// <summary>
    /// Threshold in inches, used until SetShouGanValue replaces it, for example from
    /// InHomeSceneCheckAndSaveShouGanValue.
    /// </summary>
    private static float ShouGanValue = 0.048f;

    /// <summary>
    /// Finger id of the touch seen on the last read; a different id means another finger took over
    /// and the gesture restarts.
    /// </summary>
    private static int CurfingerId;

    private Player curPlay
    {
        get
        {
            return Player.sharedPlayer();
        }
    }

    public static bool isInContralTips = false;

    public static bool isBanControl = false;

    /// <summary>
    /// Direction code from the latest Update that got past its early returns; LateUpdate reads it
    /// in the same frame.
    /// </summary>
    private int userInput = -1;

    private static bool isOpenGameController
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().IsOpenGameController();
        }
    }

    void Update()
    {
        if (curPlay == null || IsInTestShouGan)
        {
            return;
        }

        if (isBanControl)
        {
            return;
        }

        // The code is stored before the player check, so LateUpdate still sees a swipe that the
        // player rejects.
        userInput = GetUserInput();

        if (curPlay.isCanDoUserInput(userInput))
        {
            if (userInput == 0)
            {
                curPlay.UserInput(userInput);

                JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent("LeftSlice", InputType.SLICE);
            }
            else if (userInput == 1)
            {
                curPlay.UserInput(userInput);

                JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent("RightSlice", InputType.SLICE);
            }
            else if (userInput == 2)
            {
                curPlay.UserInput(userInput);

                JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent("UpSlice", InputType.SLICE);
            }
            else if (userInput == 3)
            {
                curPlay.UserInput(userInput);

                JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent("DownSlice", InputType.SLICE);
            }
        }

    }

    void LateUpdate()
    {
        CheckReduceContral();
    }

    public void CheckReduceContral()
    {
        // While a control tip is showing, a direction this frame restores time scale 1, but only
        // if the tip's slowed scale is still in effect, so a scale set elsewhere is left alone.
        if (isInContralTips)
        {
            if (userInput == 0 || userInput == 1 || userInput == 2 || userInput == 3)
            {
                if (Time.timeScale == VwFabs4TriggerGuidTips.TimeScale)
                {
                    Time.timeScale = 1f;
                }
            }
        }
    }

    public static void InHomeSceneCheckAndSaveShouGanValue()
    {
        // A negative saved level means none was chosen yet; the config's best index is used and
        // stored, so later calls reuse it.
        int shouGanLevel = JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetShouGanLevel();

        if (shouGanLevel < 0)
        {
            shouGanLevel = BrireRel.SingleTon<ShouGanConfigService>.ShareSingleTon.GetBestIndex();

            JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetShouGanLevel(shouGanLevel);
        }

        SetShouGanValue(SingleTon<ShouGanConfigService>.ShareSingleTon.GetShouGanValue(shouGanLevel));
    }

    public static int GetUserInput()
    {
        int _userInput = -1;

        if (InputManager.isOpenGameController && GameControllerChecker.GameControllerConnected.Value)
        {
            GetInputByGameController(ref _userInput);
        }
        else
        {
            GetInputByTouch(ref _userInput);
        }

        return _userInput;
    }

    private static void GetInputByTouch(ref int _userInput)
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is tracked; other fingers are ignored.
            var touch = Input.GetTouch(0);

            bool isSameFinger = true;

            if (CurfingerId != touch.fingerId)
            {
                CurfingerId = touch.fingerId;

                isSameFinger = false;
            }

            switch (touch.phase)
            {
                case TouchPhase.Stationary:
                    return;
                case TouchPhase.Began:
                    isSwipe = true;
                    fingerStartPos = touch.position;
                    return;
                case TouchPhase.Canceled:
                    isSwipe = false;
                    return;
                case TouchPhase.Moved:
                    // While moving, an armed gesture resolves as soon as it passes the threshold,
                    // without waiting for the finger to lift; below the threshold nothing is
                    // reported yet.
                    if (isSameFinger)
                    {
                        float gestureSize = (touch.position - fingerStartPos).magnitude;

                        if (isSwipe && gestureSize > minSwipeDist)
                        {

                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        // A different finger is now first: restart the gesture from its current
                        // position.
                        fingerStartPos = touch.position;
                        isSwipe = true;
                        return;
                    }

                    break;
                case TouchPhase.Ended:
                    break;
                default:
                    return;
            }

            // isSwipe is cleared before resolving, so a gesture yields at most one direction even
            // if the finger keeps moving or later ends.
            if (isSwipe && isSameFinger)
            {
                isSwipe = false;

                float gestureSize = (touch.position - fingerStartPos).magnitude;

                if (gestureSize > minSwipeDist)
                {
                    Vector2 swipe = touch.position - fingerStartPos;

                    // Ties go horizontal. Example: start (100,100), end (60,110) gives swipe
                    // (-40,10); |10| <= |40| and x < 0, so the code is 0.
                    if (Mathf.Abs(swipe.y) <= Mathf.Abs(swipe.x))
                    {
                        _userInput = (swipe.x < 0f) ? 0 : 1;
                    }
                    else
                    {
                        _userInput = (swipe.y > 0f) ? 2 : 3;
                    }
                }
            }
        }
    }

    private static void GetInputByGameController(ref int _userInput)
    {
        float horizontalMove = Input.GetAxis("JoystickHorizontal");

        // Horizontal wins when both axes are nonzero, and any nonzero value counts, so a direction
        // is returned on every frame the stick is held; there is no one-shot latch as in the touch
        // path.
        if (horizontalMove != 0)
        {
            _userInput = (horizontalMove < 0f) ? 0 : 1;

            return;
        }

        float verticalMove = Input.GetAxis("JoystickVertical");

        if (verticalMove != 0)
        {
            _userInput = (verticalMove < 0f) ? 3 : 2;

            return;
        }
    }
}
