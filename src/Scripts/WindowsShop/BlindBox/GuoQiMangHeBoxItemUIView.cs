using UnityEngine;
using BrireRel;
using Newtonsoft.Json;
using Core.DragonAPIInternal;
using Core.Kernel.Serializer;

public class GuoQiMangHeBoxItemUIView : ViewBase
{
    [SerializeField]
    private UILabel labCount;

    public void SetLabCount(int count)
    {
        labCount.SetTextEx(count);
    }
}
