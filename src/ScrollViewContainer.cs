/*
 * At Start, adds this object's UIScrollView, if it has one, to a static set shared by every
 * instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollViewContainer : MonoBehaviour {

	void Start () {
		UIScrollView sc = gameObject.GetComponent<UIScrollView> ();
		if (sc != null) {
            scrollViews.Add(sc);
        }
    }

    public static HashSet<UIScrollView> scrollViews = new HashSet<UIScrollView>();
}
