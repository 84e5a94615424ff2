/*
 * Cycles the color property of each material on this object's renderer through a six-step rainbow
 * with a DOTween sequence. Awake builds a property name and an alpha value per material. OnEnable
 * starts the cycle once, and each step's update writes the current RGB ints to the materials
 * through SetMaterial. At the end of each pass the sequence calls TweenRainBow again, which kills
 * it and builds a fresh one, so the cycle repeats until OnDestroy kills it.
 */
using System.Collections.Generic;
using DG.Tweening;
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class RainbowColorTween : MonoBehaviour
{
    [CustomLabel("Render上按序不同材质的颜色属性对应的名字:")]
    [SerializeField]
    private List<string> CaiZhiYanSeName;

    [CustomLabel("alpha为0使用材质的alpha,不为0使用该alpha值:")]
    [SerializeField]
    private List<float> Alpha;

    [SerializeField] private float TweenTimes = 3f;

    /// <summary>
    /// Channel values in 0..255, tweened as ints and divided by 255 when written into a Color.
    /// </summary>
    private int RValue = 0;
    private int GValue = 0;
    private int BValue = 0;

    /// <summary>
    /// The six color steps share the total time equally; the default 3 seconds gives 0.5 seconds
    /// per step.
    /// </summary>
    private float SingerTweenTime => TweenTimes / 6;

    /// <summary>
    /// Set by the first OnEnable so later enables do not start a second cycle; cleared in
    /// OnDestroy.
    /// </summary>
    private bool isStart = false;


    private Material[] _Materials;

    private List<float> materiaAlpha;

    private Sequence TweenMaiterialColor;

    private void Awake()
    {
        // Renderer.materials returns per-renderer material instances, so the color changes do not
        // touch shared assets.
        _Materials = transform.GetComponent<Renderer>().materials;
        if (CaiZhiYanSeName == null)
        {
            CaiZhiYanSeName = new List<string>();
        }

        if (Alpha == null)
        {
            Alpha = new List<float>();
        }

        if (materiaAlpha == null)
        {
            materiaAlpha = new List<float>();
        }

        // Pads the name list with "_TintColor" so every material index has a property name; for
        // example, 3 materials and 1 name add 2 entries.
        if (CaiZhiYanSeName.Count < _Materials.Length)
        {
            int len = _Materials.Length - CaiZhiYanSeName.Count;
            int aLen = CaiZhiYanSeName.Count;
            for (int i = aLen; i < aLen + len; i++)
            {
                CaiZhiYanSeName.Add("_TintColor");
            }
        }

        for (int i = 0; i < _Materials.Length; i++)
        {
            if (i < Alpha.Count)
            {
                // Zero keeps the material's own alpha; any other value is on a 0..255 scale, so
                // 128 becomes about 0.502.
                if (Alpha[i] == 0)
                {
                    materiaAlpha.Add(_Materials[i].GetColor(CaiZhiYanSeName[i]).a);
                }
                else
                {
                    materiaAlpha.Add(Alpha[i] / 255);
                }
            }
            else
            {
                // A material with no configured alpha uses its own alpha when the property exists,
                // and full opacity otherwise.
                if (_Materials[i].HasProperty(CaiZhiYanSeName[i]))
                {
                    materiaAlpha.Add(_Materials[i].GetColor(CaiZhiYanSeName[i]).a);
                }
                else
                {
                    materiaAlpha.Add(1f);
                }
            }
        }
    }

    private void OnEnable()
    {
        if (!isStart)
        {
            isStart = true;
            TweenRainBow();
        }
    }

    private void TweenRainBow()
    {
        if (isStart)
        {
            // Also reached from the sequence's own final callback, so the finishing sequence is
            // killed before the next one is built.
            if (TweenMaiterialColor != null)
            {
                TweenMaiterialColor.Kill(false);
                TweenMaiterialColor = null;
            }

            // Each pass starts from cyan (0,255,255), and the six steps move through green,
            // yellow, red, magenta and blue back to cyan, so passes join without a jump.
            BValue = 255;
            GValue = 255;
            RValue = 0;

            for (var i = 0; i < _Materials.Length; i++)
            {
                var _material = _Materials[i];
                if (_material.HasProperty(CaiZhiYanSeName[i]))
                {
                    _material.SetColor(CaiZhiYanSeName[i],
                        new Color(RValue / 255f, GValue / 255f, BValue / 255f, materiaAlpha[i]));
                }
            }

            TweenMaiterialColor = DOTween.Sequence();
            TweenMaiterialColor.SetLoops(1);
            TweenMaiterialColor.Append(DOTween.To(() => { return BValue; }, x => { BValue = x; }, 0, SingerTweenTime)
                .SetEase(Ease.Linear).OnUpdate(() => { SetMaterial(); }));
            TweenMaiterialColor.Append(DOTween.To(() => { return RValue; }, x => { RValue = x; }, 255, SingerTweenTime)
                .SetEase(Ease.Linear).OnUpdate(() => { SetMaterial(); }));
            TweenMaiterialColor.Append(DOTween.To(() => { return GValue; }, x => { GValue = x; }, 0, SingerTweenTime)
                .SetEase(Ease.Linear).OnUpdate(() => { SetMaterial(); }));
            TweenMaiterialColor.Append(DOTween.To(() => { return BValue; }, x => { BValue = x; }, 255, SingerTweenTime)
                .SetEase(Ease.Linear).OnUpdate(() => { SetMaterial(); }));
            TweenMaiterialColor.Append(DOTween.To(() => { return RValue; }, x => { RValue = x; }, 0, SingerTweenTime)
                .SetEase(Ease.Linear).OnUpdate(() => { SetMaterial(); }));
            TweenMaiterialColor.Append(DOTween.To(() => { return GValue; }, x => { GValue = x; }, 255, SingerTweenTime)
                .SetEase(Ease.Linear).OnUpdate(() => { SetMaterial(); }));
            // This callback, not SetLoops, is what makes the rainbow repeat.
            TweenMaiterialColor.AppendCallback(() => { TweenRainBow(); });
            TweenMaiterialColor.OnComplete(() => { TweenMaiterialColor = null; });
            TweenMaiterialColor.Play();
        }
    }

    private void SetMaterial()
    {
        for (var i = 0; i < _Materials.Length; i++)
        {
            var _material = _Materials[i];
            // Skips any index that lacks a name or an alpha, and also tints _RimColor when the
            // shader has it.
            if (i < CaiZhiYanSeName.Count && i < materiaAlpha.Count)
            {
                _material.SetColor(CaiZhiYanSeName[i],
                    new Color(RValue / 255f, GValue / 255f, BValue / 255f, materiaAlpha[i]));
                if (_material.HasProperty("_RimColor"))
                {
                    _material.SetColor("_RimColor",
                        new Color(RValue / 255f, GValue / 255f, BValue / 255f, materiaAlpha[i]));
                }
            }
        }
    }

    private void OnDestroy()
    {
        isStart = false;
        // Kill(false) stops the sequence without jumping to its end.
        TweenMaiterialColor.Kill(false);
        TweenMaiterialColor = null;
    }
}
