/*
 * Animates a loading indicator: Start finds the label and a nearby object, rotating that object
 * back and forth forever, while Update cycles the label's dots every other frame.
 */
using UnityEngine;
using DG.Tweening;

public class LoadingLabel : MonoBehaviour
{
    private int count = 0;
    private UILabel label;
    private GameObject moveObj;

    public Vector3 rotate;

    // Use this for initialization
    void Start()
    {
        label = transform.GetComponent<UILabel>();
        // Expects the grandparent's second child to be the object to rotate.
        moveObj = transform.parent.parent.GetChild(1).gameObject;
        moveObj.transform.DOLocalRotate(rotate, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutBack);
    }

    void Update()
    {
        if (Time.frameCount % 2 == 0)
        {
            if (count == 0)
            {
                label.text = "Loading.";
            }
            else if (count == 1)
            {
                label.text = "Loading..";
            }
            else if (count == 2)
            {
                label.text = "Loading...";
            }
            // Wraps count through 0, 1, 2, so the text shows one, two, three dots.
            count = (count + 1) % 3;
        }
    }
}
