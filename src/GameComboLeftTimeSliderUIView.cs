/*
 * Slider view for the remaining combo time that writes the time with two decimals. During fever it
 * swaps to fever colours. IninteColor saves the normal colours that the non-fever branch restores,
 * so it has to run first.
 */
using BrireRel;
using UnityEngine;

public class GameComboLeftTimeSliderUIView : UISliderView
{
    [SerializeField] private UILabel _labDaojiShiLefet;

    [SerializeField] private UISprite _sprDaojiShiBg;

    private Color _colorDaoJiShiBG;
    private Color _colorLabDaoJiShi;


    public void IninteColor()
    {
        _colorDaoJiShiBG = _sprDaojiShiBg.color;
        _colorLabDaoJiShi = _labDaojiShiLefet.color;
    }

    public void SetTimeSliderUIState(bool isFever)
    {
        if (isFever)
        {
            _sprDaojiShiBg.color = PostEffectFever.FeverColor;
            // In fever the label turns black over the fever-coloured background.
            _labDaojiShiLefet.color = Color.black;
        }
        else
        {
            _sprDaojiShiBg.color =_colorDaoJiShiBG;
            _labDaojiShiLefet.color = _colorLabDaoJiShi;
        }
    }

    public void SetLeftTimes(float Time)
    {
        // Passes the "f2" format, which asks for two fixed decimals.
        _labDaojiShiLefet.SetTextEx(floatTool.ToStringEX( Time, "f2"));
    }
}
