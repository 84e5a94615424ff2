/*
 * Moves ControlTranform under panel2D23DRootPanel at startup and then sets its world position to
 * this object's position every frame.
 */
using UnityEngine;
using BrireRel;
public class UI2D23DCamera : MonoBehaviour
{
    [SerializeField] private Transform panel2D23DRootPanel;
    [SerializeField] private Transform ControlTranform;

    private void Awake()
    {
        if (panel2D23DRootPanel != null && ControlTranform != null)
        {
            ControlTranform.localScale = Vector3.one;
            ControlTranform.localPosition = Vector3.zero;
            // Puts the children of ControlTranform on layer 0 before reparenting.
            NGUITools.SetChildLayer(ControlTranform, 0);
            ControlTranform.parent = panel2D23DRootPanel;
        }
    }

    private void Update()
    {
        if (ControlTranform != null)
        {
            ControlTranform.transform.position = transform.position;
        }
    }
}
