using UnityEngine;

/***********
 * 统一更新文件
 */
public class DownLoadAssetbnudleManager : MonoBehaviour
{
}
