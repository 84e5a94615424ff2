/*
 * Static extension helpers that wrap common Unity and NGUI calls for showing, positioning,
 * layering, styling and animating UI objects. Most of them check the target against null and, when
 * it is missing, call the private Log, whose body is empty, so a null target is skipped quietly
 * instead of throwing. Activation changes go through SetActive, which touches the GameObject only
 * when its activeSelf differs. The lookup helpers build on one another: FindChildEx<T> goes
 * through FindChildEx and FindComponent. The Animator and Animation event helpers end in the
 * AnimationClip overloads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

namespace BrireRel
{
    public static class UIViewEx
    {
        /// <summary>
        /// Property ID resolved once and reused by SetColorEx(Material, Color) when writing the
        /// tint.
        /// </summary>
        private static readonly int TintColor = Shader.PropertyToID("_TintColor");

        public static void SetActive(GameObject gobj, bool active)
        {
            // Compares activeSelf, the object's own flag, so an object hidden only by an inactive
            // parent still counts as active. It also skips the call when the state already
            // matches. gobj must be non-null.
            if (gobj.activeSelf != active)
            {
                gobj.SetActive(active);
            }
        }

        public static void SetActiveEx(this GameObject gobj, bool active)
        {
            // Uses Unity's overloaded null check, so a destroyed object also counts as null.
            if (gobj != null)
            {
                SetActive(gobj, active);
            }
            else
            {
                Log("GameObject==null");
            }
        }

        /// <summary>
        /// Acts on the transform's GameObject. A null transform goes to Log instead.
        /// </summary>
        public static void SetActiveEx(this Transform trans, bool active)
        {
            if (trans != null)
            {
                SetActive(trans.gameObject, active);
            }
            else
            {
                Log("Transform==null");
            }
        }

        /// <summary>
        /// Covers any component type. A Transform argument picks the non-generic overload above,
        /// which is preferred on an equal match.
        /// </summary>
        public static void SetActiveEx<T>(this T target, bool active) where T : Component
        {
            if (target != null)
            {
                SetActive(target.gameObject, active);
            }
            else
            {
                Log("target==null");
            }
        }

        #region ???????

        /** 设置本地坐标x轴...*/

        public static void SetLocalVector3_X(this Transform target, float targetx)
        {
            // target must be non-null, because localPosition is read here before
            // SetLocalPosition's null check. Only x changes: (3,4,5) with targetx 10 becomes
            // (10,4,5).
            Vector3 targetv3 = target.localPosition;
            Vector3 target_tar = new Vector3(targetx, targetv3.y, targetv3.z);
            SetLocalPosition(target, target_tar);
        }

        /// <summary>修改本地坐标y轴...</summary>
        public static void SetLocalVector3_Y(this Transform target, float targety)
        {
            // Same as the x variant but replaces y; target must be non-null for the same reason.
            Vector3 targetv3 = target.localPosition;
            Vector3 target_tar = new Vector3(targetv3.x, targety, targetv3.z);
            SetLocalPosition(target, target_tar);
        }

        /// <summary>设置本地坐标...</summary>
        public static void SetLocalPosition(this Transform trsf, Vector3 target)
        {
            if (trsf != null)
            {
                // The only null guard in the position helpers. A null trsf leaves nothing changed.
                trsf.localPosition = target;
            }
        }

        public static void SetLocalVector3_X<T>(this T target, float targetx) where T : MonoBehaviour
        {
            // Forwards the component's transform, so target itself must exist.
            SetLocalVector3_X(target.transform, targetx);
        }

        public static void SetLocalVector3_X(this GameObject target, float targetx)
        {
            SetLocalVector3_X(target.transform, targetx);
        }

        /// <summary>设置本地坐标...</summary>
        public static void SetLocalPosition<T>(this T trsf, Vector3 target) where T : MonoBehaviour
        {
            // Reads trsf.transform, so a null component fails before the guard in the Transform
            // overload.
            SetLocalPosition(trsf.transform, target);
        }
        #endregion

        /// <summary>更改这个物体和所有子类物体的layer</summary>
        /// <param name="gobj">要改变的主节点</param>
        /// <param name="layer">new layer</param>
        /// <param name="NeedChangeChild">是否改变他的子类</param>
        public static void SetLayerEx(this GameObject gobj, int layer, bool NeedChangeChild = false)
        {
            if (gobj != null)
            {
                // Only the root's layer is set unless NeedChangeChild is true.
                gobj.layer = layer;
                if (NeedChangeChild)
                {
                    // Applies the same layer to the descendants through NGUITools.SetChildLayer.
                    NGUITools.SetChildLayer(gobj.transform, layer);
                }
            }
            else
            {
                Log("GameObject==null");
            }
        }

        /// <summary>更改这个物体和所有子类物体的layer</summary>
        /// <param name="target">要改变的主节点</param>
        /// <param name="layer">new layer</param>
        /// <param name="NeedChangeChild">是否改变他的子类</param>
        public static void SetLayerEx<T>(this T target, int layer, bool NeedChangeChild = false) where T : Component
        {
            if (target != null)
            {
                target.gameObject.layer = layer;
                if (NeedChangeChild)
                {
                    NGUITools.SetChildLayer(target.transform, layer);
                }
            }
            else
            {
                Log("GameObject==null");
            }
        }

        /// <summary>使所有子类物体的layer与父物体的layer同步</summary>
        /// <param name="gobj">要改变的主节点</param>
        public static void SynchronizeLayerEx(this GameObject gobj)
        {
            // No null check, so gobj must exist. Copies the object's current layer down to its
            // children.
            var curLayer = gobj.layer;
            NGUITools.SetChildLayer(gobj.transform, curLayer);
        }

        /// <summary>使所有子类物体的layer与父物体的layer同步</summary>
        /// <param name="gobj">要改变的主节点</param>
        public static void SynchronizeLayerEx(this Transform trans)
        {
            // Transform form of the same sync; trans must be non-null.
            var curLayer = trans.gameObject.layer;
            NGUITools.SetChildLayer(trans, curLayer);
        }

        #region Label

        public static void SetTextEx(this UILabel lab, string text)
        {
            // A plain string picks this overload over the object one, and the label is always
            // shown.
            SetTextEx(lab, text, true);
        }

        /// <summary>Label字符串字符处理</summary>
        public static void SetTextEx(this UILabel lab, string format, params object[] args)
        {
            // StringTool.Format fills in the arguments first, and the result is shown with the
            // label activated.
            var curLocalString = StringTool.Format(format, args);
            SetTextEx(lab, curLocalString, true);
        }

        /// <summary>Label字符串字符处理(参数为object)</summary>
        public static void SetTextEx(this UILabel lab, object text)
        {
            // Forwards an object, so it goes through the ToStringEX conversion below.
            SetTextEx(lab, text, true);
        }

        /// <summary>Label字符串字符处理</summary>
        public static void SetTextEx(this UILabel lab, object text, bool active)
        {
            // Non-string values are turned into text by floatTool.ToStringEX before reaching the
            // string overload.
            SetTextEx(lab, floatTool.ToStringEX(text), active);
        }

        /// <summary>Label字符串字符处理</summary>
        public static void SetTextEx(this UILabel lab, string text, bool active)
        {
            if (lab != null)
            {
                // Text is set before the active state, so even a label being hidden keeps the new
                // text.
                lab.text = text;
                SetActive(lab.gameObject, active);
            }
            else
            {
                Log("UILabel==null");
            }
        }

        /// <summary>Label字符串字符处理_带有文本显示渐变</summary>
        /// <param name="lab"></param>
        /// <param name="text"></param>
        /// <param name="gradient">渐变</param>
        /// <param name="gradientTop">渐变顶色</param>
        /// <param name="gradientBottom">渐变底色</param>
        public static void SetTextEx(this UILabel lab, string text, Color32 effectColor, bool gradient = false, Color32 gradientTop = default(Color32), Color32 gradientBottom = default(Color32))
        {
            // Writes the text and activates the label first. The colour steps below repeat the
            // null check because that call returns quietly on null.
            SetTextEx(lab, text, true);
            if (lab != null)
            {
                lab.color = effectColor;
                lab.applyGradient = gradient;
                // Top and bottom colours are written only when the gradient is on, so switching it
                // off keeps the old colours stored on the label.
                if (gradient)
                {
                    lab.gradientTop = gradientTop;
                    lab.gradientBottom = gradientBottom;
                }
            }
        }

        /// <summary>Label_通过本地化字符串刷新_改变语区相应字符串</summary>
        public static void SetLocalTextEx(this UILabel lab, string key)
        {
            // Looks up key in the language data from the service given by the shared factory.
            // Whatever GetLanguage returns is shown.
            var gameData = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();
            string curLocalString = gameData.GetLanguage(key);
            SetTextEx(lab, curLocalString, true);
        }

        /// <summary>Label_修改字号</summary>
        public static void SetFontSize(this UILabel lab, int fontSize)
        {
            if (lab != null)
            {
                lab.fontSize = fontSize;
            }
        }

        /// <summary>Label_添加特效</summary>
        /// <param name="lab"></param>
        /// <param name="effectStyle"></param>
        public static void SetLabelEffect(this UILabel lab, UILabel.Effect effectStyle, Color32 effectColor, Vector2 effectDistance)
        {
            // No null check, so lab must exist.
            lab.effectStyle = effectStyle;
            lab.effectColor = effectColor;
            lab.effectDistance = effectDistance;
        }

        /// <summary>Label_添加特效</summary>
        /// <param name="lab"></param>
        /// <param name="effectData"></param>
        public static void SetLabelEffect(this UILabel lab, UILabelEffectData effectData)
        {
            // effectData must be non-null; its three fields are passed on unchanged.
            SetLabelEffect(lab, effectData.effectStyle, effectData.effectColor, effectData.effectDistance);
        }
        #endregion

        #region Sprite

        public static void SetSpriteNameEx(this UISprite spr, string sprName)
        {
            // Passes a null atlas, which keeps the sprite's current atlas, and shows the sprite.
            SetSpriteNameEx(spr, sprName, null, true);
        }

        public static void SetSpriteNameEx(this UISprite spr, string sprName, bool active)
        {
            SetSpriteNameEx(spr, sprName, null, active);
        }

        public static void SetSpriteNameEx(this UISprite spr, string sprName, INGUIAtlas atlas)
        {
            SetSpriteNameEx(spr, sprName, atlas, true);
        }

        /// <summary>Sprite_设置图片</summary>
        public static void SetSpriteNameEx(this UISprite spr, string sprName, INGUIAtlas atlas, bool active)
        {
            if (spr != null)
            {
                // Visibility is applied first. When hiding, the name and atlas are left unchanged,
                // so a hidden sprite keeps its previous image.
                SetActive(spr.gameObject, active);
                if (active)
                {
                    spr.spriteName = sprName;
                    // A null atlas means keep the current one, so only the name changes.
                    if (atlas != null)
                    {
                        spr.atlas = atlas;
                    }
                }
            }
            else
            {
                Log("UISprite==null");
            }
        }

        /// <summary>修改sprite的宽高</summary>
        /// <param name="spr"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public static void SetSpriteSizeEx(this UISprite spr, int width, int height)
        {
            if (spr != null)
            {
                spr.width = width;
                spr.height = height;
            }
        }
        #endregion

        /// <summary>Slider_设置百分比</summary>
        public static void SetValueEx(this UISlider slider, float value)
        {
            if (slider != null)
            {
                // Only the upper bound is clamped: 1.3 becomes 1, while -0.2 is passed on as it
                // is.
                if (value > 1)
                {
                    value = 1f;
                }
                slider.value = value;
            }
            else
            {
                Log("slider==null");
            }
        }
        #region Widget

        /// <summary>设置控件颜色</summary>
        /// <param name="noAlpha">是否去除alpha影响，若为true则强制将alpha设置成color的alpha</param>
        public static void SetColorEx(this UIWidget wid, Color32 color, bool noAlpha = false)
        {
            if (wid != null)
            {
                if (noAlpha)
                {
                    // Delegates to NGUI's SetColorNoAlpha instead of assigning the whole colour.
                    wid.SetColorNoAlpha(color);
                }
                else
                {
                    // Replaces all four channels, alpha included.
                    wid.color = color;
                }
            }
            else
            {
                Log("UIWidget==null");
            }
        }

        /// <summary>设置控件透明值</summary>
        /// <param name="alpha">取值0～255</param>
        public static void SetAlphaEx(this UIWidget wid, int alpha)
        {
            if (wid != null)
            {
                // Only the top is clamped: 128 gives 128/255 ≈ 0.502, and 300 becomes 255, which
                // is fully opaque. The current RGB is kept.
                if (alpha > 255) alpha = 255;
                Color color = new Color(wid.color.r, wid.color.g, wid.color.b, alpha / 255f);
                wid.color = color;
            }
            else
            {
                Log("UIWidget==null");
            }
        }
        #endregion

        #region Material
        public static void SetColorEx(this Material mat, Color color)
        {
            // Only materials whose shader declares _TintColor are changed.
            if (mat != null && mat.HasProperty("_TintColor"))
            {
                mat.SetColor(TintColor, color);
            }
        }

        public static void SetColorEx(this Material mat, string colorName, Color color)
        {
            if (mat != null && mat.HasProperty(colorName))
            {
                Color beforeColor = mat.GetColor(colorName);
                // Writes only when the new colour differs from the current one.
                if (beforeColor != color)
                {
                    mat.SetColor(colorName, color);
                }
            }
        }
        #endregion

        #region Particle
        public static void SetStartColorEx(this ParticleSystem par, Color32 color)
        {
            if (par != null)
            {
                // MainModule is a struct that refers back to its particle system, so setting
                // startColor on this local copy changes the system itself.
                ParticleSystem.MainModule mainModule = par.main;
                // A single-colour MinMaxGradient gives every newly emitted particle this start
                // colour.
                mainModule.startColor = new ParticleSystem.MinMaxGradient(color);
            }
            else
            {
                Log("ParticleSystem==null");
            }
        }
        #endregion

        #region Panel

        public static void RefreshPanel(this SpringPanel panel, Vector3 target, float strength)
        {
            if (panel != null)
            {
                // Destination and strength are set before the panel is enabled, so the spring
                // moves toward the new target.
                panel.target = target;
                panel.strength = strength;
                panel.enabled = true;
            }
        }
        #endregion

        #region Enabled

        /// <summary>修改了行为脚本的开启值</summary>
        /// <param name="target"></param>
        /// <param name="enabled"></param>
        public static void SetEnabledEx(this Behaviour target, bool enabled)
        {
            if (target != null)
            {
                // A null target is skipped without logging.
                target.enabled = enabled;
            }
        }

        /// <summary>
        /// Collider derives from Component, not Behaviour, so it needs its own overload for
        /// enabled.
        /// </summary>
        public static void SetEnabledEx(this Collider target, bool enabled)
        {
            if (target != null)
            {
                target.enabled = enabled;
            }
        }
        #endregion

        #region 获取层级
        public static string GetTransformFullPath(this Transform target, Transform endParent)
        {
            // Recurses up to the root or to endParent, whichever comes first, and includes
            // endParent's name. Example: in hierarchy A/B/C with target C, endParent B gives "B/C"
            // and a null endParent gives "A/B/C".
            if (target.parent != null && endParent != target)
            {
                string parentPath = GetTransformFullPath(target.parent, endParent);
                return parentPath + "/" + target.name;
            }
            else
            {
                return target.name;
            }
        }
        #endregion

        #region 添加自身或子物体

        /// <summary>给当前节点添加脚本</summary>
        /// <param name="parent">要添加组件的节点</param>
        /// <param name="target">要添加的实体</param>
        /// <param name="addMissing">如果缺少脚本则加入缺少的脚本</param>
        /// <returns>实体上的脚本,缺少且不加入时返回null</returns>
        public static T AddChildEx<T>(this Transform parent, GameObject target, bool addMissing = true) where T : Component
        {
            // Parents target first, then returns its T. A missing T is added only when addMissing
            // is true; otherwise null comes back.
            parent.AddChildEx(target);
            var t = target.GetComponent<T>();
            if (addMissing && t == null)
            {
                t = target.AddComponent<T>();
            }
            return t;
        }

        public static void AddChildEx(this Transform parent, GameObject target)
        {
            // Assigning parent keeps the world pose, so the next three lines reset local position,
            // scale and rotation to sit at the parent's origin.
            target.transform.parent = parent;
            target.transform.localPosition = Vector3.zero;
            target.transform.localScale = Vector3.one;
            target.transform.localEulerAngles = Vector3.zero;
        }
        #endregion


        #region 查询子物体组件
        /// <summary>
        /// 获取组件
        /// </summary>
        /// <typeparam name="T">The 1st type.</typeparam>
        /// <param name="gobj">Gobj.</param>
        public static T FindComponent<T>(this GameObject gobj, bool isNullAdd = false) where T : Component
        {
            // Returns the existing T. With isNullAdd a missing one is added; otherwise null comes
            // back.
            var initial = gobj.GetComponent<T>();
            if (isNullAdd && initial == null)
            {
                initial = gobj.AddComponent<T>();
            }
            return initial;
        }

        /// <summary>
        /// 添加组件
        /// </summary>
        /// <typeparam name="T">The 1st type.</typeparam>
        /// <param name="gobj">拥有被加入组件的对象.</param>
        public static void AddComponent<T>(this GameObject gobj, bool includeReturn) where T : Component
        {
            // With includeReturn false, a new T is added even if one exists, so components can
            // stack. With true, one is added only when none is there.
            if (includeReturn)
            {
                var initialComponent = gobj.GetComponent<T>();
                if (initialComponent)
                {
                    return;
                }
            }
            // Resolves to Unity's own AddComponent<T>() rather than this extension, since no
            // argument is passed.
            gobj.AddComponent<T>();
        }

        /// <summary>
        /// 获取组件
        /// </summary>
        /// <typeparam name="T">The 1st type.</typeparam>
        /// <param name="trsf">Trsf.</param>
        public static T FindComponent<T>(this Transform trsf, bool isNullAdd = false) where T : Component
        {
            // trsf must be non-null, because its gameObject is read directly.
            return FindComponent<T>(trsf.gameObject, isNullAdd);
        }

        /// <summary>
        /// 添加组件
        /// </summary>
        /// <typeparam name="T">The 1st type.</typeparam>
        /// <param name="trsf">拥有被加入组件的对象.</param>
        public static void AddComponent<T>(this Transform trsf, bool includeReturn) where T : Component
        {
            AddComponent<T>(trsf.gameObject, includeReturn);
        }

        /// <summary>
        /// 查询子物体组件
        /// </summary>
        /// <param name="parent">Transform.</param>
        /// <param name="val">查询节点名称.</param>
        /// <param name="isNullAdd">查询不到是否添加组件</param>
        public static T FindChildEx<T>(this Transform parent, string val, bool isNullAdd = false) where T : Component
        {
            // The named child must exist: a missing one yields null, and FindComponent then reads
            // its gameObject.
            return FindComponent<T>(parent.FindChildEx(val), isNullAdd);
        }

        /// <summary>
        /// 查询子物体
        /// </summary>
        public static Transform FindChildEx(this Transform parent, string val)
        {
            // Transform.Find matches a direct child by name or a slash-separated path, not an
            // arbitrary descendant.
            var child = parent.Find(val);
            if (child == null)
            {
                Log("查询不到节点：" + val);
            }
            return child;
        }

        /// <summary>
        /// 查询子集中所有同名组件
        /// </summary>
        /// <returns>The component in child.</returns>
        public static List<T> FindComponentsInChild<T>(this GameObject gobj, bool includeSelf = false, bool includeInactive = false)
        {
            // GetComponentsInChildren also returns components on gobj itself; they are removed
            // below when includeSelf is false.
            var comList = gobj.GetComponentsInChildren<T>(includeInactive).ToList(x => x);
            var curCom = gobj.GetComponent<T>();
            // Removes every T on gobj itself, not just the first.
            if (!includeSelf && curCom != null)
            {
                foreach (var selfCom in gobj.GetComponents<T>())
                {
                    comList.Remove(selfCom);
                }
            }
            return comList;
        }

        /// <summary>
        /// 查询子集中所有同名组件
        /// </summary>
        public static List<T> FindComponentsInChild<T>(this Transform trans, bool includeSelf = false, bool includeInactive = false)
        {
            // Forwards both flags unchanged to the GameObject overload.
            return trans.gameObject.FindComponentsInChild<T>(includeSelf, includeInactive);
        }

        /// <summary>查询子集中第一个与name相同的组件</summary>
        public static T FindAllChildEx<T>(this Transform parent, string name, bool includeSelf = true) where T : Component
        {
            // Breadth-first search, so shallower matches win and, at equal depth, the earlier
            // sibling wins. If both parent/X and parent/A/X exist, parent/X is returned.
            Transform result = null;
            Queue<Transform> queue = new Queue<Transform>();
            // With includeSelf the parent's own name is checked first; otherwise the search starts
            // at its direct children.
            if (includeSelf) queue.Enqueue(parent);
            else
            {
                for (int i = 0; i < parent.childCount; i++)
                {
                    queue.Enqueue(parent.GetChild(i));
                }
            }
            while (queue.Count > 0)
            {
                var t = queue.Dequeue();
                if (t.name == name)
                {
                    result = t;
                    break;
                }
                // Children are queued only after a node fails to match, which keeps the
                // level-by-level order.
                for (int i = 0; i < t.childCount; i++)
                {
                    queue.Enqueue(t.GetChild(i));
                }
            }
            if (result != null)
            {
                // The search stops at the first name match even if that object lacks T, and then
                // returns null rather than searching further.
                return result.GetComponent<T>();
            }
            return null;
        }
        #endregion


        #region 动画事件
        /// <summary>获取动画的Clip剪辑</summary>
        /// <param name="animator"></param>
        /// <param name="clipName">要获取剪辑的名字</param>
        /// <returns></returns>
        public static AnimationClip GetClip(this Animator animator, string clipName)
        {
            // Needs an assigned runtimeAnimatorController; its clips are scanned in order.
            AnimationClip[] clips = animator.runtimeAnimatorController.animationClips;
            AnimationClip clip = null;
            for (int i = 0; i < clips.Length; i++)
            {
                clip = clips[i];
                if (clip.name == clipName)
                {
                    break;
                }
                else
                {
                    // Reset after each miss, so a scan that ends without a match returns null
                    // rather than the last clip.
                    clip = null;
                }
            }
            return clip;
        }

        /// <summary>给动画添加事件</summary>
        /// <param name="animator"></param>
        /// <param name="clipName">要获取剪辑的名字</param>
        /// <param name="functionName">方法名</param>
        /// <param name="time">执行方法的时间</param>
        public static void AddAnimationEvent(this Animator animator, string clipName, string functionName, float time)
        {
            AnimationClip[] clips = animator.runtimeAnimatorController.animationClips;

            // Only the first clip with that name receives the event.
            for (int i = 0; i < clips.Length; i++)
            {
                if (clips[i].name == clipName)
                {
                    clips[i].AddAnimationEvent(functionName, time);
                    break;
                }
            }
            // 非常重要，调用这行代码，等于刷新了animator动画组件，所有在运行游戏之前所给AnimationClip上添加的事件才会被调用。
            animator.Rebind();
        }

        /// <summary>给动画添加事件</summary>
        /// <param name="clipName">要添加事件的动画名</param>
        /// <param name="functionName">添加的方法名，需要在Animator的状态脚本中添加此方法。</param>
        public static void AddAnimationEvent(this Animation animation, string clipName, string functionName, float time)
        {
            // Uses Animation's own GetClip. The clip must exist, because the result is used
            // directly.
            animation.GetClip(clipName).AddAnimationEvent(functionName, time);
        }

        public static void AddAnimationEvent(this AnimationClip clip, string functionName, float time)
        {
            // Returns early when an event with the same function name and exactly the same time
            // already exists, so repeated calls do not duplicate it.
            if (clip.events.Length != 0)
            {
                for (int i = 0; i < clip.events.Length; i++)
                {
                    if (clip.events[i].functionName == functionName && clip.events[i].time == time)
                    {
                        return;
                    }
                }
            }
            // The new event carries only a function name and a time; no parameter values are set.
            AnimationEvent aEvent = new AnimationEvent();
            aEvent.functionName = functionName;
            aEvent.time = time;
            clip.AddEvent(aEvent);
        }

        /// <summary>给动画移除此片段的事件</summary>
        /// <param name="animator"></param>
        /// <param name="clipName">要获取剪辑的名字</param>
        /// <param name="functionName">方法名</param>
        /// <param name="time">执行方法的时间</param>
        public static void RemoveAnimationEvent(this Animator animator, string clipName, string functionName, float time)
        {
            AnimationClip[] clips = animator.runtimeAnimatorController.animationClips;
            // Unlike the add path, every clip with that name is changed.
            foreach (var clip in clips)
            {
                if (clip.name == clipName)
                {
                    clip.RemoveAnimationEvent(functionName, time);
                }
            }
        }

        /// <summary>给动画移除此片段的事件</summary>
        /// <param name="clipName">要移除事件的动画名</param>
        /// <param name="functionName">添加的方法名，需要在Animator的状态脚本中添加此方法。</param>
        public static void RemoveAnimationEvent(this Animation animation, string clipName, string functionName, float time)
        {
            animation.GetClip(clipName).RemoveAnimationEvent(functionName, time);
        }

        public static void RemoveAnimationEvent(this AnimationClip clip, string functionName, float time)
        {
            // A null or empty functionName clears every event on the clip and ignores time.
            if (string.IsNullOrEmpty(functionName))
            {
                clip.events = null;
            }
            else
            {
                // Keeps each event unless both name and time match exactly. For example, removing
                // ("Hit", 0.5) leaves ("Hit", 0.6) in place.
                clip.events = clip.events.Where(x => x.functionName != functionName || x.time != time).ToArray();
            }
        }
        #endregion

        #region 内部功能函数
        /// <summary>
        /// The body is empty, so every null-target message in this class is discarded.
        /// </summary>
        private static void Log(string msg = "")
        {
        }
        #endregion
    }
}
