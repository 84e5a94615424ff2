/*
 * Plays a pooled upgrade effect under a given parent. The static StartShowEffect takes an instance
 * from the default object pool and reparents it with zeroed local position and rotation and unit
 * scale. It then starts a coroutine that shows the tween object, waits for the tween's duration
 * and returns the instance to the pool.
 */
using System.Collections;
using UnityEngine;

public class XunBaoJiNengShengJiEffect : MonoBehaviour {
    [SerializeField] private TweenPosition effect;
    public static void StartShowEffect(Transform parent) {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("BigEvent/XunBao/~~AiNiLuShengJiEffect", (gameobject) => {
            GameObject effectGobj = gameobject;
            effectGobj.transform.parent = parent;
            effectGobj.transform.localPosition = Vector3.zero;
            effectGobj.transform.localEulerAngles = Vector3.zero;
            effectGobj.transform.localScale = Vector3.one;
            effectGobj.GetComponent<XunBaoJiNengShengJiEffect>().StartShowEffect();
        });
    }
    private void OnDestroy() {
        StopCoroutine("ShowEffect");
    }

    private void Awake() {
        // The effect is hidden when the instance is created, so nothing shows until ShowEffect
        // runs.
        effect.gameObject.SetActive(false);
    }

    private void StartShowEffect() {
        StartCoroutine("ShowEffect");
    }

    private IEnumerator ShowEffect() {
        effect.gameObject.SetActive(true);
        yield return new WaitForSeconds(effect.duration);
        ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
    }
}
