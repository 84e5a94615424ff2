/*
 * Resets a scroll view in Awake and Start, and in OnEnable too when OnEnableRest is set, using the
 * scroll view on this object if none is assigned.
 */
using UnityEngine;

public class UIScrollViewResetPosition : MonoBehaviour
{
    [SerializeField]
    private UIScrollView ScrollView;
    [SerializeField]
    private bool OnEnableRest;

    void Awake()
    {
        if (!ScrollView)
            ScrollView = GetComponent<UIScrollView>();
        ScrollView.ResetPosition();
    }

    void OnEnable()
    {
        if (OnEnableRest)
            ScrollView.ResetPosition();
    }

    void Start()
    {
        ScrollView.ResetPosition();
    }
}
