/*
 * Keeps one object shown only while it lies within the vertical bounds of an NGUI panel. Start
 * captures the panel's world corners once, and each Update re-enables the object, then hides it if
 * a raised probe point exceeds the top edge or its own position falls below the bottom edge.
 */
using UnityEngine;

public class HideTexiaoOutOfUIScoreView : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if (null != mUiPanel)
        {
            var conners = mUiPanel.worldCorners;

            // Corner 0 is bottom-left and corner 2 is top-right.
            buttom = conners[0];
            upPostion = conners[2];
            isInitPostion = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isInitPostion)
        {
            if (null == gameObjNeedActive)
            {
                isInitPostion = false;
                return;
            }
            gameObjNeedActive.SetActive(true);
            // With itemSize 100 the probe is 40 units above the object's local position.
            gameObjNeedActive.transform.localPosition += new Vector3(0, itemSize/2-10, 0);
            if (gameObjNeedActive.transform.position.y > upPostion.y)
            {
                gameObjNeedActive.SetActive(false);
            }

            // Undoes the probe offset, so the object's net position is unchanged.
            gameObjNeedActive.transform.localPosition -= new Vector3(0, itemSize / 2 - 10, 0);
            if (gameObjNeedActive.transform.position.y < buttom.y)
            {
                gameObjNeedActive.SetActive(false);
            }
        }
    }

    public float itemSize = 100f;
    public UIPanel mUiPanel;
    public GameObject gameObjNeedActive;
    private Vector3 buttom;
    private Vector3 upPostion;
    private bool isInitPostion = false;
}
