/*
 * Plays a pooled one-shot effect. StartShowEffect takes an instance from the pool by path and
 * parents it under the given transform. It then starts a coroutine that shows the tween object,
 * waits for the tween's duration, and returns the instance to the pool.
 */
using System.Collections;
using BrireRel;
using UnityEngine;

public class WSPJiNengShengJiEffect : MonoBehaviour
{
    [SerializeField] private TweenPosition effect;
    public static void StartShowEffect(Transform parent)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("BigEvent/WuSuoPu/WuSuoPuShengJiEffect", (gobj) =>
        {
            WSPJiNengShengJiEffect shengJiEffect = parent.AddChildEx<WSPJiNengShengJiEffect>(gobj, true);
            shengJiEffect.InnerStartShowEffect();
        });
    }
    private void OnDestroy()
    {
        // Stopping by string only affects coroutines that were started by string, which is why
        // InnerStartShowEffect uses the string form as well.
        StopCoroutine("ShowEffect");
    }
    private void Awake()
    {
        // The tween object starts hidden and is only switched on by ShowEffect.
        effect.gameObject.SetActive(false);
    }
    private void InnerStartShowEffect()
    {
        StartCoroutine("ShowEffect");
    }
    private IEnumerator ShowEffect()
    {
        effect.gameObject.SetActive(true);
        yield return new WaitForSeconds(effect.duration);
        ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
    }
}
