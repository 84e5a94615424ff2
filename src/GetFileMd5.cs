/*
 * Generates an MD5 manifest of the platform's asset bundles when the component starts. Start walks
 * every file under Assets/StreamingAssets/<platform>/bundle recursively, skips Unity .meta files,
 * and hashes each one. It then writes a tab-separated table with a header row to
 * versionInfoMd5.txt in the matching text folder through ReadWriteSupport.WriteTextToNative.
 * GetVersionInfo parses that format back into records.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/***********
 * 生成 bundle 的 md5 版本文件
 */
public class GetFileMd5 : MonoBehaviour
{
    List<Md5VersionInfo> nowInfo;

    /// <summary>
    /// Copied into every generated row and every parsed record alike.
    /// </summary>
    public int DownLoadType = 1;

    void Start()
    {
        string platform = ReadWriteSupport.m_curPlatform;
        nowInfo = new List<Md5VersionInfo>();
        string bundleDir = "Assets/StreamingAssets/" + platform + "/bundle";

        string[] files = Directory.GetFiles(bundleDir, "*", SearchOption.AllDirectories);
        foreach (string file in files)
        {
            // Drops the bundle directory and its separator, e.g. <bundleDir>/ui.ab becomes ui.ab.
            string relativeName = file.Substring(bundleDir.Length + 1);
            if (relativeName.EndsWith(".meta"))
            {
                continue;
            }
            string fileMd5 = GetMD5HashFromFile(file);
            Md5VersionInfo info = new Md5VersionInfo();
            info.resourceName = relativeName;
            info.md5 = fileMd5;
            info.downLoadType = DownLoadType;
            nowInfo.Add(info);
        }

        string content = "resourceName\tmd5\tdownType\n";
        foreach (Md5VersionInfo info in nowInfo)
        {
            content += info.resourceName + "\t" + info.md5 + "\t" + info.downLoadType + "\n";
        }
        byte[] bytes = new UTF8Encoding().GetBytes(content);
        ReadWriteSupport.WriteTextToNative(Application.dataPath + "/StreamingAssets/" + platform + "/text/", "versionInfoMd5.txt", bytes);
    }

    static string GetMD5HashFromFile(string fileName)
    {
        using (FileStream stream = new FileStream(fileName, FileMode.Open))
        {
            byte[] hash = new MD5CryptoServiceProvider().ComputeHash(stream);
            StringBuilder builder = new StringBuilder();
            foreach (byte b in hash)
            {
                // x2 yields two lowercase hex digits per byte, so the 16-byte hash becomes 32
                // characters.
                builder.Append(b.ToString("x2"));
            }
            return builder.ToString();
        }
    }

    List<Md5VersionInfo> GetVersionInfo(string text)
    {
        List<Md5VersionInfo> infoList = new List<Md5VersionInfo>();
        // Empty text or header-only text gives null rather than an empty list.
        if (text == "")
        {
            return null;
        }
        string[] lines = text.Split('\n');
        if (lines.Length <= 1)
        {
            return null;
        }
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
            {
                // Parsing stops at the first blank line; e.g. a trailing newline leaves an empty
                // last element that ends the loop.
                break;
            }
            string[] columns = DeleteStringBlank.DeleteBlank(lines[i].Split('\t', ' '));
            Md5VersionInfo info = new Md5VersionInfo();
            info.resourceName = columns[0];
            info.md5 = columns[1];
            // The file's downType column is ignored; only the first two columns are read.
            info.downLoadType = DownLoadType;
            infoList.Add(info);
        }
        return infoList;
    }
}
