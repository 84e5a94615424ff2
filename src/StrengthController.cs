/*
 * On Start, finds a sprite and two labels by fixed child indices and fetches the user info
 * service. FlushStrengthCount then sets the sprite name and label text from the free state and the
 * strength count.
 */
using UnityEngine;
using BrireRel;

public class StrengthController : MonoBehaviour
{
    private UISprite icon;
    private UILabel strengthCount;
    private UILabel strengthSeconds;

    private JinxUserInfoService info;

    private void Start()
    {
        // All three lookups go through child path 0/0/2. The hierarchy must keep that shape, or
        // GetChild throws on a missing index.
        icon = transform.GetChild(0).GetChild(0).GetChild(2).GetChild(2).GetComponent<UISprite>();
        strengthCount = transform.GetChild(0).GetChild(0).GetChild(2).GetChild(0).GetComponent<UILabel>();
        strengthSeconds = transform.GetChild(0).GetChild(0).GetChild(2).GetChild(1).GetComponent<UILabel>();

        info = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
    }

    private void FlushStrengthCount()
    {
        var strength = info.GetStrengthCount();

        // Free state overrides the count: sprite "3" is shown and both labels are cleared.
        if (info.GetFreeState())
        {
            icon.spriteName = "3";
            strengthCount.text = "";
            strengthSeconds.text = "";
            return;
        }

        // Example: strength 5 gives sprite "2" and no text; 7 gives no sprite and "7"; 3 gives no
        // sprite and "3". The branches above and below 5 produce the same output.
        if (strength == 5)
        {
            icon.spriteName = "2";

            strengthCount.text = "";
            strengthSeconds.text = "";
        }
        else if (strength > 5)
        {
            icon.spriteName = "";

            strengthCount.text = strength.ToString();
            strengthSeconds.text = "";
        }
        else
        {
            icon.spriteName = "";

            strengthCount.text = strength.ToString();
            strengthSeconds.text = "";
        }
    }
}
