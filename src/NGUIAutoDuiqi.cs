/*
 * Shifts this object so the center of its child widgets sits on the parent's origin along one or
 * both axes, recomputed each time the component is enabled, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NGUIAutoDuiqi:MonoBehaviour
{
    [SerializeField]
    private DuiQiType _curDuiQiType;
    [SerializeField]
    [HideInInspector]
    public bool IsReposition;

    void OnEnable()
    {
        ResetPosition();
    }

    public void ResetPosition()
    {
        Vector2 _temPosi = NGUIMathTool.S_GetTraChildsWidgetCenterWorldPositon(transform);
        // The widget center is moved into the parent's space so it can be subtracted from
        // localPosition, which needs a parent. Example: localPosition x 10 with a center at x 30
        // gives x -20.
        Vector3 _localPosition = transform.parent.transform.InverseTransformPoint(new Vector3(_temPosi.x, _temPosi.y, 0f));
        // The enum's zero value centers both axes.
        if (_curDuiQiType == 0)
        {
            transform.localPosition = new Vector3(transform.localPosition.x - _localPosition.x, transform.localPosition.y - _localPosition.y, transform.localPosition.z);
        }
        else if (_curDuiQiType == DuiQiType.XCenter)
        {
            transform.localPosition = new Vector3(transform.localPosition.x - _localPosition.x, transform.localPosition.y,
                                                  transform.localPosition.z);
        }
        else if (_curDuiQiType == DuiQiType.YCenter)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - _localPosition.y,
                                                  transform.position.z);
        }
    }
}
