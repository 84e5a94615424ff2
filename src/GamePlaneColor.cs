/*
 * Tints, shows or hides every MeshRenderer under this object, inactive children included. Start
 * applies a default tint, then registers for a colour-change notification and a visibility
 * notification. The colour handler reads data["Planecolor"]; the visibility handler reads
 * data["ShowPlane"], and that cast throws if the key is missing.
 */
using UnityEngine;

public class GamePlaneColor : MonoBehaviour
{
    /// <summary>
    /// Color32 bytes scale to 0–1, so alpha 0x14 becomes about 0.08.
    /// </summary>
    private Color PlaneColor = new Color32(0x28, 0x00, 0x14, 0x14);

    void Start(){
        changePlaneColor(PlaneColor);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_Change_PlaneColorTexture);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_Show_PlaneColorTexture);
    }

    private void ShowThePlaneColor(Notification notifyData)
    {
        bool isShow = (bool)notifyData.data["ShowPlane"];

        MeshRenderer[] allPlaneRender = this.GetComponentsInChildren<MeshRenderer>(true);

        if (allPlaneRender != null && allPlaneRender.Length != 0)
        {
            for (int i = 0, max = allPlaneRender.Length; i < max; i++)
            {
                // Only rendering is switched off; the GameObjects and their scripts stay active.
                allPlaneRender[i].enabled = isShow;
            }
        }
    }

    private void NotifyChangePlaneColorTexture(Notification notifyData)
    {
        Color planeColor = (Color)notifyData.data["Planecolor"];

        changePlaneColor(planeColor);
    }

    /// <summary>
    /// 将TPlane上的Renderer突出的颜色进行修改
    /// </summary>
    private void changePlaneColor(Color _Pancol)
    {
        // Looked up on every call, so children added after Start are also tinted.
        MeshRenderer[] allPlaneRender = this.GetComponentsInChildren<MeshRenderer>(true);

        if (allPlaneRender != null && allPlaneRender.Length != 0)
                {
            for (int i = 0, max = allPlaneRender.Length; i < max; i++)
            {
                MeshRenderer cur = allPlaneRender[i];
                SetTextureColor(GetMaterial(cur), _Pancol);
            }
        }
    }

        /// <summary>
        /// 设置纹理材质的纹理突出的颜色 
        /// </summary>
        /// <param name="mat"></param>
        /// <param name="_Pancol"></param>
        private void SetTextureColor(Material mat, Color _Pancol)
        {
            if (mat != null && mat.HasProperty("_TintColor"))
            {
                mat.SetColor("_TintColor", _Pancol);
            }
        }

    /// <summary>
    /// 获取材质球
    /// </summary>
    /// <returns>The material.</returns>
    /// <param name="render">Render.</param>
    private Material GetMaterial(Renderer render)
    {
        // sharedMaterial is the asset itself, so the tint reaches every renderer using that
        // material, not only these children.
        return render.sharedMaterial;
    }
}
