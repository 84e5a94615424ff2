/*
 * Base item view whose setters push values into serialized objects: lock state, count text and
 * scale, background state, and one icon name applied to every sprite in a list.
 */
using BrireRel;
using System.Collections.Generic;
using UnityEngine;

public class XunBaoYuItemUIView : ViewBase
{
    [SerializeField]
    private GameObject gobjUnlock;
    [SerializeField]
    private GameObject gobjLock;
    [SerializeField]
    private List<UISprite> sprYuIcon;
    [SerializeField]
    private UILabel labCount;
    [SerializeField]
    private GameObject gobjHaveYu;
    [SerializeField]
    private GameObject gobjEmptyYu;

    public void SetUnlockState(bool isUnlock)
    {
        // Exactly one of the unlocked and locked objects stays active.
        gobjUnlock.SetActiveEx(isUnlock);
        gobjLock.SetActiveEx(!isUnlock);
    }

    public void SetYuCount(string count)
    {
        labCount.SetTextEx(count);
    }

    public void SetBgState(bool haveYu)
    {
        gobjHaveYu.SetActive(haveYu);
        gobjEmptyYu.SetActive(!haveYu);
    }

    public void SetLabCountScale(float value)
    {
        // Sets a uniform scale, so value 1.2 gives (1.2, 1.2, 1.2); it replaces the current scale
        // instead of multiplying it.
        labCount.transform.localScale = Vector3.one * value;
    }

    public void SetYuIcon(string iconName)
    {
        // Every sprite gets the same name, and an empty list changes nothing.
        for (int i = 0; i < sprYuIcon.Count; i++)
        {
            sprYuIcon[i].SetSpriteNameEx(iconName);
        }
    }
}
