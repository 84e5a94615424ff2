/*
 * Reads, writes and deletes images by file name under persistentDataPath/UploadImage. Each call
 * builds its path with GetLocalPath, which creates the folder first.
 */
using System.IO;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// 玩家上传的图片存在本地（persistentDataPath/UploadImage），按文件名读写删除
/// </summary>
public static class UploadPhotoManager
{
    private static string GetLocalPath(string fileName)
    {
        string dir = System.IO.Path.Combine(Application.persistentDataPath, "UploadImage");
        // If the folder already exists this leaves it as it is, so repeated calls are fine.
        Directory.CreateDirectory(dir);
        return System.IO.Path.Combine(dir, fileName);
    }

    // 在主线程上读完（贴图只能在主线程创建）
    public static Task<Texture2D> LoadImageFromLocalAsync(string fileName)
    {
        string path = GetLocalPath(fileName);
        Texture2D tex2D = null;
        if (File.Exists(path))
        {
            // The 2x2 size is only a placeholder; LoadImage resizes the texture to the image.
            tex2D = new Texture2D(2, 2);
            if (!tex2D.LoadImage(File.ReadAllBytes(path)))
            {
                // A file that cannot be decoded gives null, the same as a missing file.
                tex2D = null;
            }
        }
        // The task is already completed when returned, because all the work happened
        // synchronously.
        return Task.FromResult(tex2D);
    }

    public static void SaveImageToLocal(Texture2D tex2D, string fileName)
    {
        // Always written as PNG, whatever extension fileName has.
        File.WriteAllBytes(GetLocalPath(fileName), tex2D.EncodeToPNG());
    }

    public static void DeleteLocalImage(string fileName)
    {
        string path = GetLocalPath(fileName);
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }
}
