/*
 * Plays a one-shot sideways road shake once the player comes within effectDistance of this
 * object's second child. Update polls the distance until the effect fires. A DOTween yoyo then
 * moves the first grandchild along x, the third child is shown, and a coroutine hides it after 3.6
 * seconds. Reset rearms the trigger.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class RoadShakeDown : MonoBehaviour
{
    public float effectDistance = 100f;
    private bool effectStarted = false;

    private GameObject effect;

    private void Awake() {
        // Child order is relied on: index 2 is the effect, index 1 is the road body whose first
        // child is shaken.
        effect = transform.GetChild(2).gameObject;
    }

    // Start is called before the first frame update
    void Start() {

    }

    public void Reset() {
        effectStarted = false;
        effect.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update() {
        if (Player.sharedPlayer() != null && !effectStarted && Vector3.Distance(transform.GetChild(1).transform.position, Player.sharedPlayer().transform.position) <= effectDistance) {

            // Sixty yoyo loops of 0.08 s take 4.8 s, swinging x between the start and -0.015; the
            // even loop count brings it back to the start.
            DOTween.To(() => transform.GetChild(1).GetChild(0).transform.localPosition,
                x => transform.GetChild(1).GetChild(0).transform.localPosition = x,
                new Vector3(-0.015f, 0f, 0f), 0.08f)
                .SetLoops(60, LoopType.Yoyo)
                .SetEase(Ease.Linear);
            // The flag keeps this from running again until Reset clears it.
            effectStarted = true;
            effect.SetActive(true);
            StartCoroutine(hideEffect());
        }
    }

    IEnumerator hideEffect() {
        yield return new WaitForSeconds(3.6f);
        effect.SetActive(false);
    }
}
