/*
 * Positions this object horizontally from the extent of its sprite and label children.
 * GetThisChildrenSumlength measures the leftmost and rightmost child edges and returns the negated
 * midpoint of that span, and FixChildPos writes it into the local x. This runs on enable, and
 * again whenever the per-frame measurement in Update differs from the cached value.
 */
using UnityEngine;


public class MyAlignmentCenter : MonoBehaviour
{
    float fixPosX=0;
    /// <summary>
    /// Holds the last offset written by FixChildPos, not a width, so Update can tell whether the
    /// children's extent has changed.
    /// </summary>
    float sumlength=0;
    public void OnEnable()
    {
        FixChildPos();
    }
    public void Update()
    {
        // The measurement runs every frame; FixChildPos then measures again before storing.
        if (this.sumlength != this.GetThisChildrenSumlength()&&this.gameObject.activeSelf)
        {
            FixChildPos();
        }
    }
    public void FixChildPos()
    {
        this.sumlength = this.GetThisChildrenSumlength();

        this.transform.localPosition = new Vector3(this.sumlength, this.transform.localPosition.y, this.transform.localPosition.z);
    }
    private float GetThisChildrenSumlength()
    {
        float allLength = 0;
        // These sentinels survive when no child has a UISprite or UILabel, giving max - min =
        // -200000 and a result of -100000 - (-100000) = 0, the same as having no children.
        float thisChildremMinCenter = 100000;
        float thisChildremMaxCenter = -100000;
        if (this.transform.childCount > 0)
        {
            for (int Child = 0; Child < this.transform.childCount; Child++)
            {
                // A child with both components is measured as a sprite; children with neither are
                // ignored.
                if (this.transform.GetChild(Child).GetComponent<UISprite>() != null)
                {
                    UISprite sprite = this.transform.GetChild(Child).GetComponent<UISprite>();
                    // width is an int, so width / 2 rounds down, e.g. a width of 45 gives 22.
                    if (sprite.localCenter.x - sprite.width / 2 < thisChildremMinCenter)
                    {
                        thisChildremMinCenter = sprite.localCenter.x - sprite.width / 2;
                    }
                    if (sprite.localCenter.x + sprite.width / 2 > thisChildremMaxCenter)
                    {
                        thisChildremMaxCenter = sprite.localCenter.x + sprite.width / 2;
                    }
                }
                else if (this.transform.GetChild(Child).GetComponent<UILabel>() != null)
                {
                    UILabel label = this.transform.GetChild(Child).GetComponent<UILabel>();
                    if (label.localCenter.x - label.width / 2 < thisChildremMinCenter)
                    {
                        thisChildremMinCenter = label.localCenter.x - label.width / 2;
                    }
                    if (label.localCenter.x + label.width / 2 > thisChildremMaxCenter)
                    {
                        thisChildremMaxCenter = label.localCenter.x + label.width / 2;
                    }
                }
            }
            allLength = thisChildremMaxCenter - thisChildremMinCenter;
            // This equals -(min + max) / 2; for edges at -10 and 30 the span is 40, and the result
            // is 10 - 20 = -10.
            allLength = -thisChildremMinCenter - allLength / 2;
        }
        return allLength;
    }
}
