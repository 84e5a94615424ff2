/*
 * Tracks, per part id, whether a material shows its original texture or a user image stored
 * locally as the id plus ".byte". Parts register through the static
 * AddToCachePartUploadImageState. It records the original main texture and, after an asynchronous
 * load, swaps in a saved image if there is one. The ShareInstance singleton is created on first
 * access and kept across scene loads. It uploads or resets images by id, and ignores ids that were
 * never registered. On quit, every registered material is set back to its original texture.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 上传图片控制
/// </summary>
public class UploadImageObjControl : MonoBehaviour
{
    //shader主纹理
    private static readonly int MainTex = Shader.PropertyToID("_MainTex");
    //工具单例
    private static UploadImageObjControl _shareInstance;
    //唯一id和state对应
    private static Dictionary<string, PartUploadImageState> mCachePartUploadImageState = new Dictionary<string, PartUploadImageState>();

    public static UploadImageObjControl ShareInstance
    {
        get
        {
            if(_shareInstance==null)
            {
                GameObject obj =new GameObject("UploadImageObjControl");
                _shareInstance = obj.AddComponent<UploadImageObjControl>();
                DontDestroyOnLoad(obj);
            }
            return _shareInstance; 
        }
    }

    //引入异步await关键字
    public static async void AddToCachePartUploadImageState(string partId,Material targetMat,Texture2D originalTex2D)
    {
        // An id that is already registered is ignored entirely, so the first material registered
        // for it wins.
        if (!mCachePartUploadImageState.TryGetValue(partId, out PartUploadImageState state))
        {
            /*1、创建分类加入表中*/
            state = new PartUploadImageState();
            // The entry is added before the await, so a second call for the same id during loading
            // finds it and does not create another entry.
            mCachePartUploadImageState.Add(partId, state);
            state.TargetMat = targetMat;
            //找到图
            Texture originalTex = targetMat.GetTexture(MainTex);
            // If the material has no main texture, the fallback texture becomes both the
            // material's texture and the recorded original.
            if (originalTex == null)
            {
                originalTex = originalTex2D;
                targetMat.SetTexture(MainTex, originalTex2D);
            }
            state.OriginalTexture2D = originalTex;

            //加载本地图片
            Texture2D loadTex2D = await UploadPhotoManager.LoadImageFromLocalAsync(partId + ".byte");
            state.LocalTexture2D = loadTex2D;

            if (state.LocalTexture2D != null)
            {
                targetMat.SetTexture(MainTex, state.LocalTexture2D);
                state.ViewState = ViewState.Local;
                
            }
            else
            {               
                state.ViewState = ViewState.Original;
            }
        }
    }

    //照片状态
    private enum ViewState
    {
        Local,
        Original
    }
    //主要状态实现
    private class PartUploadImageState
    {
        public Material TargetMat;
        public Texture OriginalTexture2D;
        public Texture LocalTexture2D;
        public ViewState ViewState;

        

        public void ChangeViewState()
        {
            
        }
    }

    private const string suffixName = "byte";

    /// <summary>
    /// 按唯一Id上传图片
    /// </summary>
    /// <param name="partId"></param>
    /// <param name="tex2D"></param>
    public void UploadImageAndChangeToLocal(string partId, Texture2D tex2D, System.Action complete)
    {
        // An unregistered id does nothing, and complete is not invoked.
        if (mCachePartUploadImageState.TryGetValue(partId, out PartUploadImageState state))
        {
            state.ViewState = ViewState.Local;
            state.LocalTexture2D = tex2D;
           state.TargetMat.SetTexture(MainTex, tex2D);
            // The image is saved under the same file name that registration loads from, so it is
            // shown again the next time the part registers.
            UploadPhotoManager.SaveImageToLocal(tex2D, partId + ".byte");
            complete?.Invoke();
        }
    }
    //按唯一Id还原图片（分享，保存时会用到）
    public void ResetMatToOriginalAndDeleteLocal(string partId, System.Action complete)
    {
        // Restores the original texture, forgets the local image and deletes its file. For an
        // unregistered id nothing happens and complete is not called.
        if (mCachePartUploadImageState.TryGetValue(partId, out PartUploadImageState state))
        {
            ResetMatToOriginal(state);
            //删掉之前的本地图片
            state.LocalTexture2D = null;
            UploadPhotoManager.DeleteLocalImage(partId + ".byte");
            if(complete != null) { complete.Invoke(); }
        }
    }

    //按状态实现还原方法
    private void ResetMatToOriginal(PartUploadImageState state)
    {
        // The material is written only when the state is not already Original.
        if (state.ViewState != ViewState.Original)
        {
            state.TargetMat.SetTexture(MainTex, state.OriginalTexture2D);
            state.ViewState = ViewState.Original;
        }
    }

    private void OnApplicationQuit()
    {
        // Only the materials are restored. Saved files are kept, so the next registration loads
        // them again.
        foreach (PartUploadImageState state in mCachePartUploadImageState.Values)
        {
            ResetMatToOriginal(state);
        }
    }
}
