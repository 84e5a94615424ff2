/*
 * Central static helpers for local file access and download addresses. Path fields build the local
 * cache root under persistentDataPath and the server base URL, which is fetched once from
 * EncryptServiceImpl and cached. Every write funnels into WriteData or WriteDataAsync, which
 * normalise the path, create the folder and hand the bytes to FileSystem.WriteAllBytesAsync. The
 * coroutine variant waits for the completion callback and the plain one does not. Reads and
 * existence checks catch exceptions and return empty or false instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Collections;

/*
 * 文件的读写 managerment
 */
public class ReadWriteSupport : MonoBehaviour
{
    /// <summary>
    /// Lazily filled base URL; once it is non-empty, it is reused for all later calls.
    /// </summary>
    static string _svUrlDir;

    private static string _fmtUTxt;


    public static readonly string m_curPlatform = "Android";

    public static readonly string pathStreamingAssets= "jar:file://" + Application.dataPath + "!/assets/"; //安卓上的读取方式

    public static readonly string PathURLJinx = Application.persistentDataPath + "/AssetBundleLocal/";


    public static readonly string downHead= "file://";

    /// <summary>
    /// Cache root for the current platform, e.g.
    /// &lt;persistentDataPath&gt;/AssetBundleLocal/Android/.
    /// </summary>
    public static readonly string asseBundleLocalPath = PathURLJinx  + m_curPlatform + "/";

    #region 下载服务器的路径
    //下载地址
    public static string textLocalPath
    {
        get { return PathURLJinx + m_curPlatform + "/Text/"; }
    }
    public static string serviceAddres
    {
        get
        {
            if (string.IsNullOrEmpty(_svUrlDir))
            {
                _svUrlDir = EncryptServiceImpl.sharedInstance.UrlDownServer() + "www_jinx/" + m_curPlatform + "/";
            }
            return _svUrlDir;
        }
    }
    //下载地址
    public static string fmtUrlText
    {
        get
        {
            if (string.IsNullOrEmpty(_fmtUTxt))
            {
                // The {0} placeholder is left for callers to fill with string.Format.
                _fmtUTxt = serviceAddres + "text/{0}.txt";
            }
            // A fresh tick count is appended on each read, so every URL differs; the digits
            // contain no braces, so formatting still only touches {0}.
            return _fmtUTxt + "?time=" + DateTime.UtcNow.Ticks;
        }
    }
    #endregion


    /**
   * 写到本地路径
   */
    public static void WriteTextToNative(string path, string name, byte[] info)
    {
        WriteData(path, name, info);
    }


    public static IEnumerator WriteTextToNativeAsync(string path, string name, byte[] info)
    {
        yield return WriteDataAsync(path, name, info);
    }

    /**
     * 读取本地读取文件
     */
    public static string ReadNativeText(string path)
    {
        string _rd = "";
        try
        {
            // A missing file and a read exception both return an empty string, so callers cannot
            // tell them apart.
            if (FileSystem.Exists(path))
            {
                _rd = FileSystem.ReadAllText(path);
            }
            else
            {
                return "";
            }
        }
        catch (Exception e)
        {
            Debug.LogError(string.Format("\"== write = [{0}]，fails .. error = [{1}]", path, e));
        }
        return _rd;
    }

    public static byte[] ReadBytes(string path)
    {
        try
        {
            return FileSystem.ReadAllBytes(path);
        }
        catch (Exception ex)
        {
            Debug.Log("ex=====" + ex);
        }
        // Failure yields an empty array, never null.
        return new byte[0];
    }




    public static void WriteAssetbundleToNative(string path, string name, byte[] info, int length)
    {
        WriteData(path, name, info);
    }


    /*********************************************************************************/
    /// <summary>
    /// 创建文件 && 将信息保存到本地
    /// </summary>
    /// <param name="path">文件绝对路径</param>
    /// <param name="info">保存信息</param>

    public static void WriteData(string path, string name, byte[] info)
    {
        string _fp = "";
        path = path.Replace("\\", "/");
        // Joins with a single slash, e.g. C:\a\b plus x.txt gives C:/a/b/x.txt; an empty path
        // makes -1 equal -1, so the name is used alone.
        if (path.LastIndexOf("/") == path.Length - 1)
        {
            _fp = path + name;
        }
        else
        {
            _fp = path + "/" + name;
        }
        _fp = _fp.Replace("\\", "/");
        try
        {
            // The folder is everything before the last slash; if there is none, Substring throws
            // and the catch below logs it.
            string _fld = _fp.Substring(0, _fp.LastIndexOf("/"));
            if (!FileSystem.ExistsDirectory(_fld))
            {
                FileSystem.CreateDirectory(_fld);
            }
            // WriteData returns without waiting for this callback; use WriteDataAsync when later
            // steps need the file.
            FileSystem.WriteAllBytesAsync(_fp, info, () => Debug.Log("write   " + _fp + "  file   complete......."));
        }
        catch (Exception e)
        {
            Debug.LogError(string.Format("\"== write = [{0}]，fails .. error = [{1}]", _fp, e));
        }
    }

    /// <summary>
    /// 创建文件 && 将信息保存到本地
    /// </summary>
    /// <param name="path">文件绝对路径</param>
    /// <param name="info">保存信息</param>
    public static IEnumerator WriteDataAsync(string path, string name, byte[] info)
    {
        string _fp = "";
        path = path.Replace("\\", "/");
        if (path.LastIndexOf("/") == path.Length - 1)
        {
            _fp = path + name;
        }
        else
        {
            _fp = path + "/" + name;
        }
        _fp = _fp.Replace("\\", "/");
        bool writeFinish = false;
        try
        {
            string _fld = _fp.Substring(0, _fp.LastIndexOf("/"));
            if (!FileSystem.ExistsDirectory(_fld))
            {
                FileSystem.CreateDirectory(_fld);
            }
            FileSystem.WriteAllBytesAsync(_fp, info, () =>
            {
                Debug.Log("write   " + _fp + "  file   complete.......");
                writeFinish = true;
            });
        }
        catch (Exception e)
        {
            Debug.LogError(string.Format("\"== write = [{0}]，fails .. error = [{1}]", _fp, e));
            // Set here too, so the wait below ends when the write fails to start.
            writeFinish = true;
        }

        // The coroutine resumes only after the completion callback or the catch sets the flag.
        yield return new WaitUntil(() =>
        {
            return writeFinish;
        });
    }
    /// <summary>
    /// 在对应平台目录创建文件
    /// Android  iPhone 等
    /// </summary>
    /// <param name="fn"></param>
    /// <param name="data"></param>
    public static void WriteFile(string fn, byte[] data)
    {
        WriteData(asseBundleLocalPath, fn, data);
    }

    public static string nmArShotCutPic = "screenshot_{0}.png";

    public static void WriteArShotCut(byte[] data)
    {
        // Local-time ticks give each screenshot a distinct name unless two calls share a tick.
        WriteFile(string.Format(nmArShotCutPic, DateTime.Now.Ticks), data);
    }

    /// <summary>
    /// 判断 指定 路径 存在的文件
    /// </summary>
    /// <param name="filePath">本地文件路径</param>
    /// <returns></returns>
    public static bool isExistFile(string filePath)
    {
        try
        {
            // Exceptions are logged and reported as false.
            return FileSystem.Exists(filePath);
        }
        catch (Exception ex)
        {
            Debug.Log("ex=====" + ex);
        }
        return false;
    }
}
