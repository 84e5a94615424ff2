/*
 * Keeps active the one of four assigned objects that matches the current HuoDongXiongType. Start
 * subscribes OnChangeXiongType to the bindable value, and each OnEnable assigns the type read from
 * the activity service.
 */
using UnityEngine;
using BrireRel;

public class QUASAVIKXiongContral : MonoBehaviour
{
    [SerializeField]
    private GameObject Wynne;
    [SerializeField]
    private GameObject Nash;
    [SerializeField]
    private GameObject Brown;
    [SerializeField]

    private GameObject ABao;

    private BindableProperty<HuoDongXiongType> CurHuoDongXiongType = new BindableProperty<HuoDongXiongType>(true, HuoDongXiongType.Wynne);
    

    private void Start()
    {
        CurHuoDongXiongType.AddEvent(OnChangeXiongType);

    }

    private void OnEnable()
    {
        // On first activation, Unity calls OnEnable before Start, so this first assignment comes
        // before the handler is subscribed.
        CurHuoDongXiongType.Value = JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().GetHuoDongXiongType(false);
    }

    private void OnChangeXiongType(HuoDongXiongType type){

        Wynne.SetActive(type == HuoDongXiongType.Wynne);
        Nash.SetActive(type == HuoDongXiongType.Nash);
        Brown.SetActive(type == HuoDongXiongType.Brown);
        ABao.SetActive(type == HuoDongXiongType.ABao);

    }   

}
