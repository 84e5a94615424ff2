/*
 * Shows the combo count and tints it with the fever colour during fever. Otherwise it restores the
 * colour saved by IniteColor.
 */
using BrireRel;
using UnityEngine;

public class GameComboCountUIView : ViewBase
{
    [SerializeField] private UILabel _labCount;

    private Color _colorLab;


    public void IniteColor()
    {
        // Call this before the first SetComboUIState(false), which restores the colour saved here.
        _colorLab = _labCount.color;
    }


    public void SetComboCount(int count)
    {
        _labCount.SetTextEx(count);
    }

    public void SetComboUIState(bool isInfever)
    {
        if (isInfever)
        {
            _labCount.color = PostEffectFever.FeverColor;
        }
        else
        {
            _labCount.color = _colorLab;
        }
    }
}
