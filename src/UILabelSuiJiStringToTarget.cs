/*
 * Plays a single scramble on enable that ends on a localized string. The changeable positions come
 * from the SuiJiGeShi format instead of the label's text, and the localization key read from
 * JinxLocalizationUIShow in Awake is the target. During the tween both that component's KEY and
 * the label text carry random strings. On completion the key is restored and the label shows the
 * localized text.
 */
using System.Text.RegularExpressions;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class UILabelSuiJiStringToTarget : UILabeSuiJiStringTool
{
    [CustomLabel("随机文本的格式")]
    [SerializeField]
    private string SuiJiGeShi = "";
    private string _targetString;
    private JinxLocalizationUIShow _cJinxLocalizationUIShow;
    /// <summary>
    /// Replaces the base Awake entirely, so the base's reading of the label text does not run.
    /// </summary>
    protected override void Awake()
    {
        if (_needFixUILabel == null)
        {
            _needFixUILabel = transform.GetComponent<UILabel>();
        }

        if (_cJinxLocalizationUIShow == null)
        {
            _cJinxLocalizationUIShow = transform.GetComponent<JinxLocalizationUIShow>();
        }

        _charLabOrigi = SuiJiGeShi.ToCharArray();

        _targetString = _cJinxLocalizationUIShow.KEY;

        bool ChangeAble = false;
        for (int i = 0; i < _charLabOrigi.Length; i++)
        {
            if (Regex.IsMatch(_charLabOrigi[i].ToString(), pattern))
            {
                ChangeAble = true;
            }
            else
            {
                ChangeAble = false;
            }
            CurSuiJiList.Add(ChangeAble);
        }
    }
    
    private void OnEnable()
    {
        TweenSuiJiString();
    }
    
    private void TweenSuiJiString()
    {
        if (_tweenLabValueSque != null)
        {
            // Killing a tween does not run its OnComplete, so the key is restored here before the
            // kill.
            _cJinxLocalizationUIShow.KEY =_targetString;
            _tweenLabValueSque.Kill();
            _tweenLabValueSque = null;
        }
        _curRandomValue = "";
        _nextrandomValuee = GetRandonMystring();
        _tweenLabValueSque = DOTween.Sequence();
        _tweenLabValueSque.SetLoops(1);
        _tweenLabValueSque.Append(DOTween.To(() => _curRandomValue,
                x => _curRandomValue = x, _nextrandomValuee, TweenTimes)
            .SetEase(Ease.OutQuad)
            .OnUpdate(() =>
            {
                string _content = GetRandonMystring();
                this._cJinxLocalizationUIShow.KEY =_content;
                _needFixUILabel.text = _content;
            }).OnComplete((() =>
            {
                _cJinxLocalizationUIShow.KEY =_targetString;
                _needFixUILabel.text =  JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(_targetString);
            }) ));
        _tweenLabValueSque.Play();
    }

    /// <summary>
    /// Changes the key restored when a later or running tween completes.
    /// </summary>
    public void SetTargetString(string target)
    {
        this._targetString = target;
    }
}
