/*
 * Connection state and button events are static and shared by every caller, while one hidden
 * component created on first use does the per-frame polling. Update rechecks the joystick list
 * before reading any button, then maps JoystickButton0 to 3 onto the A, B, X and Y handlers.
 * Removing a handler never creates the component; only reading the flag or adding a handler does.
 */
using System;
using UnityEngine;

/// <summary>
/// 手柄检测：每帧看有没有连着手柄，连着时把 A/B/X/Y 键按下转成事件。
/// 第一次有人读连接状态或订阅按键时自己挂到一个常驻物体上
/// </summary>
public class GameControllerChecker : MonoBehaviour
{
    private static GameControllerChecker instance;

    private static readonly BindableProperty<bool> mGameControllerConnected = new BindableProperty<bool>(true, false);

    private static Action onClickA, onClickB, onClickX, onClickY;

    public static BindableProperty<bool> GameControllerConnected
    {
        get
        {
            CheckRunning();
            return mGameControllerConnected;
        }
    }

    public static event Action OnClickA
    {
        add { CheckRunning(); onClickA += value; }
        remove { onClickA -= value; }
    }

    public static event Action OnClickB
    {
        add { CheckRunning(); onClickB += value; }
        remove { onClickB -= value; }
    }

    public static event Action OnClickX
    {
        add { CheckRunning(); onClickX += value; }
        remove { onClickX -= value; }
    }

    public static event Action OnClickY
    {
        add { CheckRunning(); onClickY += value; }
        remove { onClickY -= value; }
    }

    private static void CheckRunning()
    {
        if (instance == null)
        {
            // Created once and kept across scene loads; the immediate check makes the first read
            // current instead of the flag's initial value.
            GameObject gobj = new GameObject(nameof(GameControllerChecker));
            DontDestroyOnLoad(gobj);
            instance = gobj.AddComponent<GameControllerChecker>();
            instance.CheckConnected();
        }
    }

    private void Update()
    {
        CheckConnected();
        if (!mGameControllerConnected.Value)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton0))
        {
            onClickA?.Invoke();
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton1))
        {
            onClickB?.Invoke();
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton2))
        {
            onClickX?.Invoke();
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton3))
        {
            onClickY?.Invoke();
        }
    }

    private void CheckConnected()
    {
        // Unity lists empty names for disconnected joystick slots, so only a non-empty name counts
        // as connected.
        mGameControllerConnected.Value = Array.Exists(Input.GetJoystickNames(), name => !string.IsNullOrEmpty(name));
    }
}
