/*
 * Tweens a UITexture's uvRect from From to To, interpolating each rect field linearly by the tween
 * factor.
 */
using UnityEngine;

public class TweenTextureUV : UITweener
{
    [SerializeField]
    private Rect From = new Rect (0f, 0f, 1f, 1f);
    [SerializeField]
    private Rect To = new Rect (0f, 0f, 1f, 1f);

    private UITexture mTarget;

    private void Awake()
    {
        InitUITexture();
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Looks up the UITexture if it is still unset, so updates still work when Awake has not
        // cached it.
        InitUITexture();

        float x = From.x;
        float y = From.y;
        float width = From.width;
        float height = From.height;

        // A field that is equal in From and To keeps From's value; otherwise it is interpolated.
        // For example, From.x 0, To.x 1 and factor 0.25 give x 0.25.
        if (x != To.x)
        {
            x = From.x * (1 - factor) + To.x * factor;
        }

        if (y != To.y)
        {
            y = From.y * (1 - factor) + To.y * factor;
        }

        if (width != To.width)
        {
            width = From.width * (1 - factor) + To.width * factor;
        }

        if (height != To.height)
        {
            height = From.height * (1 - factor) + To.height * factor;
        }

        mTarget.uvRect = new UnityEngine.Rect
        {
            x = x,
            y = y,
            width = width,
            height = height
        };
    }

    private void InitUITexture()
    {
        if (mTarget == null)
        {
            mTarget = GetComponent<UITexture>();
        }
    }
}
