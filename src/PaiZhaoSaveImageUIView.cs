/*
 * View that shows a captured image on a UI texture.
 */
using BrireRel;
using UnityEngine;

public class PaiZhaoSaveImageUIView : ViewBase
{
    [SerializeField] UITexture cacheImage;

    public void CacheImage(Texture texture)
    {
        cacheImage.mainTexture = texture;
    }
}
