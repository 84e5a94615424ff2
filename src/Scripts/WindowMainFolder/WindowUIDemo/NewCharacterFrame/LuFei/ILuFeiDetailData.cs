using UnityEngine;
using WXB;

public interface ILuFeiDetailData :ILuFeiBaseData
{
    string SpriteIcon { get; }
    string AnimatorName { get; }
    int SortIndex { get; }
}
