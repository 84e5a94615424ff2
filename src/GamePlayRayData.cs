using UnityEngine;

public class GamePlayRayData
{
    public Ray CurRay;//射线检测主角位置
    public float RayCastLength;//射线长度
    public int LayerMask;//地图检测层
}
