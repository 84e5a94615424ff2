/*
 * Extension helpers for finding components by object name, copying a render texture into a
 * Texture2D, replacing a color's alpha and formatting dates with a shared culture. FindAll scans
 * every loaded scene and takes the first match, while Find searches one transform's hierarchy and
 * accepts only a single match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public static class UnityEngine_Extension
    {
        // 查找根节点|场景中还有其他名字也为name的物体时使用
        public static T FindAll<T>(this GameObject gameObject, string name) where T : Component
        {
            // FindObjectsOfTypeAll includes inactive objects and assets. The isLoaded check drops
            // anything outside a loaded scene, and when names repeat, the first hit in enumeration
            // order is returned.
            foreach (var chilid in Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[])
            {
                if (chilid.scene.isLoaded)
                {
                    T component = chilid.GetComponent<T>();
                    if (chilid.name == name && component != null)
                    {
                        return component;
                    }
                }
            }

            return null;
        }

        public static T FindAll<T>(this Transform transform, string name) where T : Component
        {
            return transform.gameObject.FindAll<T>(name);
        }

        public static T Find<T>(this Transform transform, string name) where T : Component
        {
            // Passing true includes inactive children, and the transform's own object is searched
            // too.
            T[] components = transform.GetComponentsInChildren<T>(true);
            List<T> targetComponent = new List<T>();
            if (components.Length > 0)
            {
                foreach (var item in components)
                {
                    if (item.gameObject.name == name) { targetComponent.Add(item); }
                }
                if (targetComponent.Count > 0)
                {
                    if (targetComponent.Count == 1)
                    { return targetComponent[0]; }
                    else
                    {
                        Debug.LogWarning(String.Concat("找到", targetComponent.Count.ToString(), "个名为：", name,
                            "的组件,类型为：", typeof(T).Name));

                        // Each duplicate is logged with its GameObject as context, so the log
                        // entry can be clicked to select it. The call still returns null.
                        for (int i = 0; i < targetComponent.Count; i++)
                        { Debug.LogWarning(i.ToString() + "_点击高亮Scene Object:" + name, targetComponent[i].gameObject); }

                        return null;
                    }
                }
                else
                {
                    Debug.LogWarning("找不到名字为: " + name + "的对象, 查找类型为:" + typeof(T).Name);
                    return null;
                }
            }
            else
            {
                Debug.LogWarning("找不到类型" + typeof(T).Name);
                return null;
            }
        }
        public static Texture2D toTexture2D(this RenderTexture rTex, int texture2d_With, int texture2d_Height, TextureFormat textureFormat)
        {
            Texture2D map = new Texture2D(texture2d_With, texture2d_Height, textureFormat, false);
            // ReadPixels reads from the active render texture, so rTex is made active first, and
            // it is left active afterwards.
            RenderTexture.active = rTex;
            map.ReadPixels(new Rect(0, 0, rTex.width, rTex.height), 0, 0);
            map.Apply();
            return map;
        }
        public static Color SetAlpha(this Color color, float alpha)
        {
            // Color is a struct, so this edits a copy, and the caller's value is unchanged unless
            // the result is assigned.
            color.a = alpha;
            return color;
        }

        public static string ToString_CultureInfo(this DateTime dateTime)
        {
            return dateTime.ToString(JinxServerTimeServiceImpl.cultureInfo);
        }
    }
}
