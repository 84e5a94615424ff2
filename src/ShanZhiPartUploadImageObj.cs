/*
 * On Awake, registers its bind id, material and fallback texture with UploadImageObjControl, so a
 * locally saved image can replace the material's main texture.
 */
using UnityEngine;

/// <summary>
/// 单个上传部位对象
/// </summary>
public class ShanZhiPartUploadImageObj : MonoBehaviour
{
    [SerializeField]
    private Material targetMat;
    [SerializeField]
    private string BindId;
    [SerializeField]
    private Texture2D originalTex2D;//原图(项目initial添加的原图)
    void Awake()
    {
        UploadImageObjControl.AddToCachePartUploadImageState(BindId, targetMat, originalTex2D);
    }
}
