// Stand-in for NGUI (NGUITools, NGUIMath, NGUIText, BetterList, DoNotObfuscateNGUI): the static helpers the game calls,
// with real hierarchy work and real rectangle math over the widgets.
using System.Collections.Generic;
using UnityEngine;

public class DoNotObfuscateNGUI : System.Attribute { }

public static class NGUITools
{
    public static Vector2 screenSize => new Vector2(Screen.width, Screen.height);

    public static bool GetActive(GameObject go) => go != null && go.activeInHierarchy;

    public static bool GetActive(Behaviour mb) => mb != null && mb.enabled && mb.gameObject.activeInHierarchy;

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i).gameObject, layer);
    }

    public static void SetChildLayer(Transform t, int layer)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            child.gameObject.layer = layer;
            SetChildLayer(child, layer);
        }
    }

    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        return comp != null ? comp : go.AddComponent<T>();
    }

    // An instance of the prefab under the parent, with the local transform reset and the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        // A null prefab gives a new empty object placed under the parent. NGUI's AddChild passes
        // the prefab to Object.Instantiate, which throws on null.
        GameObject go = prefab != null ? Object.Instantiate(prefab, parent != null ? parent.transform : null, false) : new GameObject();
        if (prefab == null && parent != null) go.transform.SetParent(parent.transform, false);
        if (parent != null)
        {
            Transform t = go.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    // The first component of the type on the object or any of its parents, active or not.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            T comp = t.gameObject.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }
}

public static class NGUIMath
{
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        var v = Vector2.zero;
        if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
        else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
        if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
        else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
        return v;
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform trans) => CalculateRelativeWidgetBounds(trans, trans, false);

    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content) => CalculateRelativeWidgetBounds(relativeTo, content, false);

    // The rectangle enclosing the content's widgets, in the space of relativeTo.
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive)
    {
        if (content == null || relativeTo == null) return new Bounds(Vector3.zero, Vector3.zero);
        bool found = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>(considerInactive))
        {
            if (!considerInactive && !w.enabled) continue;
            foreach (Vector3 corner in w.worldCorners)
            {
                Vector3 v = relativeTo.InverseTransformPoint(corner);
                if (!found) { min = max = v; found = true; }
                else { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
            }
        }
        if (!found) return new Bounds(Vector3.zero, Vector3.zero);
        var b = new Bounds(min, Vector3.zero);
        b.Encapsulate(max);
        return b;
    }

    // The offset that moves the rectangle inside the area (or the area inside it when it is larger).
    internal static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
    {
        Vector2 offset = Vector2.zero;
        float contentX = maxRect.x - minRect.x, contentY = maxRect.y - minRect.y;
        float areaX = maxArea.x - minArea.x, areaY = maxArea.y - minArea.y;
        if (contentX > areaX) { float diff = contentX - areaX; minArea.x -= diff; maxArea.x += diff; }
        if (contentY > areaY) { float diff = contentY - areaY; minArea.y -= diff; maxArea.y += diff; }
        if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
        if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
        if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
        if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;
        return offset;
    }
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class BetterList<T>
{
    public T[] buffer;
    public int size;

    public T this[int i] { get => buffer[i]; set => buffer[i] = value; }

    public void Add(T item)
    {
        if (buffer == null || size == buffer.Length) System.Array.Resize(ref buffer, buffer == null ? 32 : buffer.Length * 2);
        buffer[size++] = item;
    }

    public bool Remove(T item)
    {
        if (buffer == null) return false;
        var comp = EqualityComparer<T>.Default;
        for (int i = 0; i < size; i++)
        {
            if (!comp.Equals(buffer[i], item)) continue;
            --size;
            buffer[i] = default;
            for (int b = i; b < size; b++) buffer[b] = buffer[b + 1];
            buffer[size] = default;
            return true;
        }
        return false;
    }
}
