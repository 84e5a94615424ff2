/*
 * Scrambles a label's letters and digits on a timer. Awake records the label's original characters
 * and which of them may change. OnEnable shows a scrambled version at once and starts a coroutine
 * that, every JianGe seconds, runs a DOTween sequence flashing new random strings before settling
 * on one. The sequence and character data are protected fields reused by a subclass, and StopTween
 * ends both the loop and the tween.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using DG.Tweening;
using BrireRel;
using UnityEngine;


public class UILabeSuiJiStringTool : MonoBehaviour
{
    protected UILabel _needFixUILabel;
    private string YinWenZiNuberMustr = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
    [CustomLabel("随机的等待间隔")]
    public float JianGe = 3;
    [CustomLabel("变化随机字符的间隔帧")]
    public float ChangeStrJianGeZhen;
    [CustomLabel("Tween所需的时间")]
    public float TweenTimes = 1;
    [SerializeField]
    private bool No_TimeScale;
    private float curLeiJiZhen;
    private bool _isStart = false;
    protected Sequence _tweenLabValueSque;
    protected char[] _charLabOrigi;
    protected string _nextrandomValuee = "";
    protected string _curRandomValue = "";
    protected List<bool> CurSuiJiList = new List<bool>();
    /// <summary>
    /// Matches a single ASCII letter or digit; any other character, such as a space or punctuation,
    /// is copied unchanged.
    /// </summary>
    protected string pattern = "^[A-Za-z0-9]+$";

    protected virtual void Awake()
    {
        if (_needFixUILabel == null)
        {
            _needFixUILabel = transform.GetComponent<UILabel>();
        }

        _charLabOrigi = _needFixUILabel.text.ToCharArray();
        for (int i = 0; i < _charLabOrigi.Length; i++)
        {
            bool ChangeAble = false;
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
        _nextrandomValuee = GetRandonMystring();
        _needFixUILabel.SetTextEx(_nextrandomValuee);
        _isStart = true;
        // The stop by name pairs with the start by name, since Unity stops a string-started
        // coroutine only this way.
        StopCoroutine("DelayStartHotTween");
        StartCoroutine("DelayStartHotTween");
    }

    private IEnumerator DelayStartHotTween()
    {
        while (_isStart)
        {
            TweenSuiJiString();
            if (No_TimeScale)
            {
                // No_TimeScale picks real time, so the wait ignores Time.timeScale.
                yield return new WaitForSecondsRealtime(JianGe);
            }
            else
            {
                yield return new WaitForSeconds(JianGe);
            }
        }
    }

    private void TweenSuiJiString()
    {
        // An earlier sequence is killed first so two never write to the label together.
        if (_tweenLabValueSque != null)
        {
            _tweenLabValueSque.Kill();
            _tweenLabValueSque = null;
        }

        _nextrandomValuee = GetRandonMystring();
        _tweenLabValueSque = DOTween.Sequence();
        _tweenLabValueSque.SetLoops(1);
        _tweenLabValueSque.Append(DOTween.To(() => _curRandomValue,
                x => _curRandomValue = x, _nextrandomValuee, TweenTimes)
            .SetEase(Ease.OutQuad).SetUpdate(No_TimeScale)
            .OnUpdate(() =>
            {
                curLeiJiZhen++;
                // Counts update calls of the tween, not frames. With the default interval of 0,
                // every update shows a new random string.
                if (curLeiJiZhen >= ChangeStrJianGeZhen)
                {
                    _needFixUILabel.SetTextEx(GetRandonMystring());
                    curLeiJiZhen = 0;
                }
            }).OnComplete((() =>
            {
                // By completion the string tween has reached its end value, so the label settles
                // on the target chosen at the start.
                _needFixUILabel.SetTextEx(_curRandomValue);
                curLeiJiZhen = 0;
            })));
        _tweenLabValueSque.Play().SetUpdate(true);
    }


    private void OnDisable()
    {
        StopTween();
    }

    private void OnDestroy()
    {
        StopTween();
    }

    private void StopTween()
    {
        _isStart = false;
        StopAllCoroutines();
        if (_tweenLabValueSque != null)
        {
            _tweenLabValueSque.Kill();
            _tweenLabValueSque = null;
        }
    }

    protected virtual string GetRandonMystring()
    {
        StringBuilder _stringBuil = new StringBuilder();
        for (int i = 0; i < CurSuiJiList.Count; i++)
        {
            if (CurSuiJiList[i])
            {
                // The index must stay within the 36-character set, 0 to 35. Example: original text
                // A-1 marks A and 1 as changeable and keeps the dash, giving results like Q-7.
                int _num = RandomEx.ForLoopNext(0, 36);
                _ = _stringBuil.Append(YinWenZiNuberMustr.Substring(_num, 1));
            }
            else
            {
                _ = _stringBuil.Append(_charLabOrigi[i]);
            }
        }

        return _stringBuil.ToString();
    }
}
