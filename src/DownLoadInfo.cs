/*
 * Plain record pairing a path string with an integer version number.
 */
using UnityEngine;

public class DownLoadInfo
{
    public string path;
    public int versionInfo;
}
