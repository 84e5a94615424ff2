/*
 * Implements IFile on top of System.IO File and Directory calls. The members are explicit
 * interface implementations, so apart from the public DeleteDirectory they can only be reached
 * through an IFile reference. Each callback form awaits the matching Task form and then invokes
 * onComplete, which may be null.
 */
using System;
using System.IO;
using BrireRel;
using UnityEngine;
using System.Threading.Tasks;

public class UnityFile : IFile
{
    bool IFile.Exists(string path)
    {
        return File.Exists(path);
    }

    bool IFile.ExistsDirectory(string dirPath)
    {
        return Directory.Exists(dirPath);
    }

    void IFile.CreateText(string path, string content)
    {
        // File.Delete does nothing when the file is absent, so this step only removes an existing
        // file before File.CreateText makes a new one.
        File.Delete(path);
        StreamWriter fileWriter = File.CreateText(path);
        fileWriter.Write(content);
        fileWriter.Close();
    }

    #region 异步

    /// <summary>
    /// async void means the caller cannot await this method; if the write throws, onComplete is not
    /// invoked.
    /// </summary>
    async void IFile.CreateTextAsync(string path, string content, Action onComplete)
    {
        await CreateTextAsync(path, content);
        onComplete?.Invoke();
    }

    Task IFile.CreateTextAsync(string path, string content)
    {
        return CreateTextAsync(path, content);
    }

    /// <summary>
    /// Both CreateTextAsync forms share this method, so they delete and write in the same way.
    /// </summary>
    private async Task CreateTextAsync(string path, string content)
    {
        File.Delete(path);
        StreamWriter fileWriter = File.CreateText(path);
        await fileWriter.WriteAsync(content);
        fileWriter.Close();
    }

    #endregion
    #region 读取和写入byte

    void IFile.CreateBytes(string path, byte[] data)
    {
        File.Delete(path);
        // Writes the whole array from offset 0, so the file ends up exactly data.Length bytes
        // long.
        FileStream file = File.Create(path);
        file.Write(data, 0, data.Length);
        file.Close();
    }

    async void IFile.CreateBytesAsync(string path, byte[] data, Action onComplete)
    {
        await CreateBytesAsync(path, data);
        onComplete?.Invoke();
    }

    Task IFile.CreateBytesAsync(string path, byte[] data)
    {
        return CreateBytesAsync(path, data);
    }

    private async Task CreateBytesAsync(string path, byte[] data)
    {
        File.Delete(path);
        FileStream file = File.Create(path);
        await file.WriteAsync(data, 0, data.Length);
        file.Close();
    }

    #endregion

    void IFile.CreateDirectory(string dirPath)
    {
        Directory.CreateDirectory(dirPath);
    }

    void IFile.Delete(string path)
    {
        File.Delete(path);
    }

    public void DeleteDirectory(string dirPath)
    {
        // Without the recursive flag, Directory.Delete throws if the directory still holds files
        // or subdirectories.
        Directory.Delete(dirPath);
    }

    #region 写入

    async void IFile.WriteAllBytesAsync(string path, byte[] data, Action onComplete)
    {
        // File.WriteAllBytesAsync creates or overwrites the file itself, with no separate delete
        // step.
        await File.WriteAllBytesAsync(path, data);
        onComplete?.Invoke();
    }

    Task IFile.WriteAllBytesAsync(string path, byte[] data)
    {
        return File.WriteAllBytesAsync(path, data);
    }

    async void IFile.WriteAllTextAsync(string path, string text, Action onComplete)
    {
        await File.WriteAllTextAsync(path, text);
        onComplete?.Invoke();
    }

    Task IFile.WriteAllTextAsync(string path, string text)
    {
        return File.WriteAllTextAsync(path, text);
    }

    #endregion

    #region 读取

    async void IFile.ReadAllBytesAsync(string path, Action<byte[]> onComplete)
    {
        var bytes = await File.ReadAllBytesAsync(path);
        onComplete?.Invoke(bytes);
    }

    Task<byte[]> IFile.ReadAllBytesAsync(string path)
    {
        return File.ReadAllBytesAsync(path);
    }

    async void IFile.ReadAllTextAsync(string path, Action<string> onComplete)
    {
        // The awaited value is the file's full text, which is passed to onComplete once reading
        // finishes.
        var bytes = await File.ReadAllTextAsync(path);
        onComplete?.Invoke(bytes);
    }

    Task<string> IFile.ReadAllTextAsync(string path)
    {
        return File.ReadAllTextAsync(path);
    }


    #endregion

    void IFile.WriteAllBytes(string path, byte[] data)
    {
        // The blocking forms call the matching File method directly and let its exceptions reach
        // the caller.
        File.WriteAllBytes(path, data);
    }

    void IFile.WriteAllText(string path, string text)
    {
        File.WriteAllText(path, text);
    }

    byte[] IFile.ReadAllBytes(string path)
    {
        return File.ReadAllBytes(path);
    }

    string IFile.ReadAllText(string path)
    {
        return File.ReadAllText(path);
    }
}
