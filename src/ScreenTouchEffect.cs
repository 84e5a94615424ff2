/*
 * Records a touch or left mouse press and shows the touch effect one frame later, unless a click
 * effect played in the meantime. Click notifications carry a screen position under POSITION_KEY
 * and also play the click sound. ShowWaveEffect finds the object named "bowen" on first use and
 * works out a factor against a 640-wide reference.
 */
using UnityEngine;

public class ScreenTouchEffect : MonoBehaviour
{
    public static string POSITION_KEY = "position";

    private AudioSource touchSound;
    private AudioSource clickSound;

    private bool playedAtCurrentFrame = false;
    private bool touchedLastFrame = false;
    private GameObject waveEffect;
    private Vector3 touchPosition;

    // Use this for initialization
    void Start()
    {
        // Needs at least two AudioSource components on this object, because index 1 is the click
        // sound.
        clickSound = GetComponents<AudioSource>()[1];
        NotificationCenter.DefaultCenter.AddObserver(this,NotificationConstant.UI_SHOW_CLICK_EFFECT);
        NotificationCenter.DefaultCenter.AddObserver(this,NotificationConstant.UI_SHOW_TOUCH_EFFECT);
    }

    private void ShowWaveEffect(Vector3 screenPos)
    {
        if (waveEffect == null)
        {
            waveEffect = GameObject.Find("bowen");
        }

        var screeWidth = Screen.width;
        var width = 640;
        // Example: on a 1280-pixel-wide screen, factor = 640 / 1280 = 0.5.
        var factor = (float) width / screeWidth;
    }

    private void ShowTouchEffect(Vector3 screenPos)
    {
        playedAtCurrentFrame = true;
        ShowWaveEffect(screenPos);
    }

    private void ShowClickEffect(Notification notif)
    {
        playedAtCurrentFrame = true;
        var pos = (Vector3) notif.data[POSITION_KEY];
        ShowWaveEffect(pos);
        clickSound.Play();
    }

    // Update is called once per frame
    void Update()
    {
        // A press recorded last frame plays now. A click notification handled after last frame's
        // Update sets playedAtCurrentFrame, which suppresses it.
        if (touchedLastFrame && !playedAtCurrentFrame)
        {
            ShowTouchEffect(touchPosition);
        }

        touchedLastFrame = false;
        if (Input.touchCount > 0)
        {
            var touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began && !playedAtCurrentFrame)
            {
                touchPosition = touch.position;
                touchedLastFrame = true;
            }
        }

        if (Input.GetMouseButtonDown(0) && !playedAtCurrentFrame)
        {
            touchPosition = Input.mousePosition;
            touchedLastFrame = true;
        }

        // Cleared at the end of the frame's Update, so a click handled after this point blocks
        // only the next frame's delayed touch effect.
        playedAtCurrentFrame = false;
    }
}
