/*
 * Awake stores each new instance in the static field, so the last one wins.
 */
using UnityEngine;

public class WXUserInfoBtnControl : MonoBehaviour
{
	public UISprite BtnRect;

	private static WXUserInfoBtnControl Instance;

    void Awake()
    {

        Instance = this;
    }

}
