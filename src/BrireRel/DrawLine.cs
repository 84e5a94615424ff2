/*
 * Lays out a chain of NGUI widgets so that each one spans the straight segment between two
 * consecutive transforms in points. StartDraw makes sure mParent holds one child per segment. When
 * mPrefab is unset it first has the subclass build a template through InitPrefab, and it clones
 * that template as needed. For each segment, DoDrawLine collects the widgets of child i and
 * SetLine centres, stretches and rotates each of them between points[i] and points[i+1].
 * UISpriteDrawLine builds a one-sprite template. UISliderDrawLine builds a slider with background,
 * foreground and ground sprites and adds per-segment control through SetThumb, SetValue and
 * ResetLine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using BrireRel;

namespace BrireRel
{
    public abstract class DrawLine : UIWidgetContainer
    {
        /// <summary>
        /// Container whose child at index i draws segment i. Children it already holds are reused
        /// before any new clone is made.
        /// </summary>
        public Transform mParent;
        /// <summary>
        /// Template for each segment. Leave it null to let InitPrefab build one on the first
        /// StartDraw.
        /// </summary>
        public GameObject mPrefab;
        /// <summary>
        /// Ordered anchors: n points give n-1 segments. Their localPosition values are read
        /// directly as coordinates.
        /// </summary>
        public List<Transform> points;

        /// <summary>
        /// Must assign mPrefab. StartDraw calls it only while mPrefab is null.
        /// </summary>
        protected abstract void InitPrefab();

        public void StartDraw()
        {
            if (mPrefab == null)
            {
                InitPrefab();
            }
            // Example: 4 points give count 3, so children 0 to 2 are drawn. With fewer than 2
            // points the loop does not run, and children past the last segment are left as they
            // are.
            for (int i = 0, count = points.Count - 1; i < count; i++)
            {
                // A clone is added only when child i does not exist yet, so repeated StartDraw
                // calls redraw the earlier segments instead of piling up new ones.
                if (mParent.childCount <= i)
                {
                    Instantiate(mPrefab, mParent);
                }
                DoDrawLine(i);
            }
            // Puts newly cloned segments on the container's layer so that every segment shares it.
            NGUITools.SetChildLayer(mParent, mParent.gameObject.layer);
        }

        protected virtual void DoDrawLine(int index)
        {
            var tempTrans = mParent.GetChild(index);
            List<UIWidget> widgets = new List<UIWidget>();
            // A segment with children contributes every UIWidget in its subtree, including itself
            // and inactive ones. A childless segment contributes only its own widget, and if it
            // has none, nothing is drawn for it.
            if (tempTrans.childCount > 0)
            {
                widgets = tempTrans.FindComponentsInChild<UIWidget>(true, true);
            }
            else if (tempTrans.GetComponent<UIWidget>())
            {
                widgets.Add(tempTrans.GetComponent<UIWidget>());
            }
            foreach (var _widget in widgets)
            {
                SetLine(points[index], points[index + 1], _widget);
            }
        }

        /// <summary>
        /// Worked example: trans1 at (0,0,0) and trans2 at (30,40,0) give centre (15,20,0), width
        /// 50 and angle atan2(40,30) ≈ 53.13°.
        /// </summary>
        protected virtual void SetLine(Transform trans1, Transform trans2, UIWidget spr)
        {
            var tempTrans = spr.transform;
            tempTrans.localPosition = new Vector3((trans1.localPosition.x + trans2.localPosition.x) / 2,
                (trans1.localPosition.y + trans2.localPosition.y) / 2,
                (trans1.localPosition.z + trans2.localPosition.z) / 2);
            // Length uses x and y only and is truncated to int, so a distance of 49.9 gives width
            // 49.
            spr.width = (int)Math.Sqrt(Math.Pow(trans2.localPosition.x - trans1.localPosition.x, 2.0) + Math.Pow(trans2.localPosition.y - trans1.localPosition.y, 2.0));
            float angle = (float)(Math.Atan2(trans2.localPosition.y - trans1.localPosition.y, trans2.localPosition.x - trans1.localPosition.x) * 180 / Math.PI);
            // Sets the world rotation, not the local one, to a pure z rotation, so any rotation on
            // the widget's parents is replaced rather than combined.
            tempTrans.rotation = Quaternion.Euler(0, 0, angle);
            // Activates the widget, so a template saved inactive still shows once it is placed.
            spr.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Slider variant. The foreground and ground fields style the extra sprites, and SetThumb marks
    /// one segment as the one SetValue drives.
    /// </summary>
    public class UISliderDrawLine : UISpriteDrawLine
    {
        public Object foregroundAtlas;
        public Sprite foreground2DSprite;
        public string foregroundSprite;
        public Color foregroundColor = Color.red;
        public int foregroundDepth;
        public int foregroundHeight;
        public Object groundAtlas;
        public Sprite ground2DSprite;
        public string groundSprite;
        public Color groundColor = Color.red;
        public int groundDepth;
        public int groundHeight;
        public UIProgressBar.FillDirection mFill;
        public UIBasicSprite.Type foregroundType;
        public UIBasicSprite.Type groundType;

        /// <summary>
        /// Segment chosen by the last SetThumb call. SetValue does nothing until one is chosen.
        /// </summary>
        private UISlider curLine;

        protected override void InitPrefab()
        {
            mPrefab = new GameObject("Line");
            var mLineProgress = mPrefab.AddComponent<UISlider>();
            var backSpr = new GameObject("background").AddComponent<UISprite>();
            backSpr.transform.parent = mPrefab.transform;
            if (atlas != null)
            {
                backSpr.atlas = atlas as INGUIAtlas;
                backSpr.spriteName = backgroundSprite;
            }
            backSpr.color = backgroundColor;
            backSpr.depth = backgroundDepth;
            // The width of 10 is a starting size; SetLine overwrites it when the segment is drawn.
            backSpr.width = 10;
            backSpr.height = mHeight;
            backSpr.type = mType;
            mLineProgress.backgroundWidget = backSpr;

            var foregroundSpr = new GameObject("foreground").AddComponent<UISprite>();
            foregroundSpr.transform.parent = mPrefab.transform;
            if (foregroundAtlas != null)
            {
                foregroundSpr.atlas = foregroundAtlas as INGUIAtlas;
                foregroundSpr.spriteName = foregroundSprite;
            }
            foregroundSpr.color = foregroundColor;
            foregroundSpr.depth = foregroundDepth;
            foregroundSpr.width = 10;
            foregroundSpr.height = foregroundHeight;
            foregroundSpr.type = foregroundType;
            mLineProgress.foregroundWidget = foregroundSpr;

            // A third sprite under the line. Being a UIWidget in the subtree, it is placed by
            // DoDrawLine like the other two.
            var groundSpr = new GameObject("ground").AddComponent<UISprite>();
            groundSpr.transform.parent = mPrefab.transform;
            if (groundAtlas != null)
            {
                groundSpr.atlas = groundAtlas as INGUIAtlas;
                groundSpr.spriteName = groundSprite;
            }
            groundSpr.color = groundColor;
            groundSpr.depth = groundDepth;
            groundSpr.width = 10;
            groundSpr.height = groundHeight;
            groundSpr.type = groundType;

            mLineProgress.fillDirection = mFill;
            // Each segment starts empty.
            mLineProgress.value = 0;
            // Parenting the template under mParent makes it child 0, so StartDraw draws the first
            // segment on the template itself and clones only from the second segment on.
            mPrefab.transform.parent = mParent;
            mPrefab.transform.localScale = Vector3.one;
            mPrefab.transform.localPosition = Vector3.zero;
            mPrefab.transform.localEulerAngles = Vector3.zero;
        }

        public void SetThumb(int index, Transform thumb)
        {
            UISlider _line;
            // Walks this component's own children, not mParent's. Every child must carry a
            // UISlider, because the GetComponent result is used directly.
            for (int i = 0, count = transform.childCount; i < count; i++)
            {
                _line = transform.GetChild(i).GetComponent<UISlider>();
                if (i == index)
                {
                    // Only the chosen segment keeps the thumb and all others are cleared. For
                    // example, index 2 leaves a thumb on child 2 alone.
                    _line.thumb = thumb;
                    curLine = _line;
                }
                else
                {
                    _line.thumb = null;
                }
            }
        }

        public void SetValue(float value)
        {
            if (curLine != null)
            {
                curLine.value = value;
            }
        }

        public void ResetLine()
        {
            for (int i = 0, count = transform.childCount; i < count; i++)
            {
                // Empties every segment but leaves curLine and the thumbs as they are.
                transform.GetChild(i).GetComponent<UISlider>().value = 0;
            }
        }
    }

    /// <summary>
    /// One-sprite segments. The atlas and background fields here also style the slider variant's
    /// background sprite.
    /// </summary>
    [ExecuteInEditMode]
    [AddComponentMenu("BrireRel/UI/UISpriteDrawLine")]
    public class UISpriteDrawLine : DrawLine
    {
        /// <summary>
        /// Cast with as INGUIAtlas, so an object that is not one leaves the sprite's atlas null.
        /// </summary>
        public Object atlas;
        public Sprite background2DSprite;
        public string backgroundSprite;
        public Color backgroundColor = Color.black;
        public int backgroundDepth;
        public int mHeight;
        public UIBasicSprite.Type mType;

        protected override void InitPrefab()
        {
            // This template is not parented, so StartDraw clones it for every segment, including
            // the first.
            mPrefab = new GameObject("Line");
            var lineSprite = mPrefab.AddComponent<UISprite>();
            if (atlas != null)
            {
                lineSprite.atlas = atlas as INGUIAtlas;
                lineSprite.spriteName = backgroundSprite;
            }
            lineSprite.color = backgroundColor;
            lineSprite.depth = backgroundDepth;
            lineSprite.width = 10;
            lineSprite.height = mHeight;
            lineSprite.type = mType;
        }
    }
}
