/*
 * Static entry point for file and directory operations; every member forwards unchanged to a
 * single IFile instance. That instance is a UnityFile, created on first use through the file
 * property and reused for all later calls. Each create, write and read operation comes in three
 * forms: blocking, callback-based and Task-returning.
 */
using System.IO;
using System.Threading.Tasks;
using System;

/// <summary>
/// 沙盒文件读写相关
/// </summary>
public static class FileSystem
{
    /// <summary>
    /// Stays null until the first member is called; nothing else in this class assigns it.
    /// </summary>
    private static IFile _file;

    /// <summary>
    /// Lazily builds the UnityFile on first access, so every call after that shares one instance.
    /// </summary>
    private static IFile file
    {
        get
        {
            if (_file == null)
                _file = new UnityFile();
            return _file;
        }
    }

    /// <summary>
    /// 检测文件是否存在，里面处理了Android的加速版本
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static bool Exists(string path)
    {
        // Delegates straight to IFile.Exists; for UnityFile this is a plain File.Exists check.
        return file.Exists(path);
    }

    /// <summary>
    /// 检测文件夹是否存在
    /// </summary>
    /// <param name="dirPath"></param>
    /// <returns></returns>
    public static bool ExistsDirectory(string dirPath)
    {
        return file.ExistsDirectory(dirPath);
    }

    /// <summary>
    /// 删除文件
    /// </summary>
    /// <param name="path"></param>
    public static void Delete(string path)
    {
        file.Delete(path);
    }

    public static void DeleteDirectory(string dirPath)
    {
        file.DeleteDirectory(dirPath);
    }

    /// <summary>
    /// 创建文件夹
    /// </summary>
    /// <param name="dirPath"></param>
    public static void CreateDirectory(string dirPath)
    {
        file.CreateDirectory(dirPath);
    }

    /// <summary>
    /// 创建文本
    /// </summary>
    /// <param name="path"></param>
    /// <param name="content"></param>
    public static void CreateText(string path, string content)
    {
        // Unlike WriteAllText, the UnityFile implementation first deletes any existing file and
        // then writes a fresh one.
        file.CreateText(path, content);
    }

    /// <summary>
    /// 创建文本文件(异步)
    /// </summary>
    /// <param name="path"></param>
    /// <param name="content"></param>
    /// <param name="onComplete"></param>
    public static void CreateTextAsync(string path, string content, Action onComplete)
    {
        // Returns at once. onComplete runs after the write finishes and is skipped if the write
        // throws, so callers that need to see a failure should use the Task overload.
        file.CreateTextAsync(path, content, onComplete);
    }

    public static Task CreateTextAsync(string path, string content)
    {
        return file.CreateTextAsync(path, content);
    }

    public static void CreateBytes(string path, byte[] data)
    {
        file.CreateBytes(path, data);
    }

    public static void CreateBytesAsync(string path, byte[] data, Action onComplete)
    {
        file.CreateBytesAsync(path, data, onComplete);
    }

    public static Task CreateBytesAsync(string path, byte[] data)
    {
        return file.CreateBytesAsync(path, data);
    }

    public static void WriteAllBytesAsync(string path, byte[] data, Action onComplete)
    {
        file.WriteAllBytesAsync(path, data, onComplete);
    }

    public static Task WriteAllBytesAsync(string path, byte[] data)
    {
        return file.WriteAllBytesAsync(path, data);
    }

    public static void WriteAllTextAsync(string path, string text, Action onComplete)
    {
        file.WriteAllTextAsync(path, text, onComplete);
    }

    public static Task WriteAllTextAsync(string path, string text)
    {
        return file.WriteAllTextAsync(path, text);
    }

    public static void WriteAllBytes(string path, byte[] data)
    {
        // Creates or overwrites the file in one call, with no separate delete step.
        file.WriteAllBytes(path, data);
    }

    public static void WriteAllText(string path, string text)
    {
        file.WriteAllText(path, text);
    }

    public static void ReadAllBytesAsync(string path, Action<byte[]> onComplete)
    {
        file.ReadAllBytesAsync(path, onComplete);
    }

    public static Task<byte[]> ReadAllBytesAsync(string path)
    {
        return file.ReadAllBytesAsync(path);
    }

    public static void ReadAllTextAsync(string path, Action<string> onComplete)
    {
        file.ReadAllTextAsync(path, onComplete);
    }

    public static Task<string> ReadAllTextAsync(string path)
    {
        // When awaited, the returned Task yields the file's text, or raises the exception if the
        // read fails.
        return file.ReadAllTextAsync(path);
    }

    public static byte[] ReadAllBytes(string path)
    {
        return file.ReadAllBytes(path);
    }

    public static string ReadAllText(string path)
    {
        return file.ReadAllText(path);
    }
}
