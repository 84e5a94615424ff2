/*
 * Caches the third child as an effect object; PlayEffect shows it and Reset hides it.
 */
using UnityEngine;

public class RockFall : MonoBehaviour
{
    private GameObject effect;

    private void Awake() {
        effect = transform.GetChild(2).gameObject;
    }

    public void Reset() {
        effect.SetActive(false);
    }

    public void PlayEffect() {
        effect.SetActive(true);
    }
}
