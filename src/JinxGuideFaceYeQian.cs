/*
 * Shows a tab's state by toggling its selected marker and red dot and tinting its background.
 */
using UnityEngine;

public class JinxGuideFaceYeQian : MonoBehaviour
{
    [SerializeField]
    private GameObject GobjXuanZhong;
    [SerializeField]
    private GameObject Gobjredpoint;
    
    [SerializeField]
    private UISprite SprBg;

    public void RefreshredPoint(bool isNew)
    {
        if(Gobjredpoint!=null)
        {
            Gobjredpoint.SetActive(isNew);
        }
    }

    public void SetChooseItemZhuangtai(bool isChoose)
    {
        if(GobjXuanZhong!=null)
        {
            GobjXuanZhong.SetActive(isChoose);
        }
        // Selected tabs get a red background (255, 87, 87), others black; unlike the other fields,
        // SprBg must be assigned.
        SprBg.color = isChoose ? new Color32(255, 87,87,255) : new Color32(0,0,0,255); ;
    }
}
