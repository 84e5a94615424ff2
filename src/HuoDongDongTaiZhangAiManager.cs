/*
 * An obstacle starts as an idle model. When the player comes within BianShenJuLi ahead of it, it
 * changes once, at random, into a good or bad model and plays a matching sound. Update measures
 * the z distance each frame, moves the obstacle while isStartMove is set, and calls ZhangAiBoom
 * below XiaoShiJuLi, which brings the idle model back. ResetDatas clears isChange so the change
 * can happen again.
 */
using DG.Tweening;
using UnityEngine;

public class HuoDongDongTaiZhangAiManager : DongTaiZhangAiManagerBase
{
    [SerializeField] private GameObject _goodZhangAI;
    [SerializeField] private GameObject _badZhangAI;
    [SerializeField] private GameObject _IdelModel;
    [SerializeField] private AddHuoDongBTrigger _goodTrigger;
    private bool isChange;

    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    
    protected override void Awake()
    {
        base.Awake();
        ResetDatas();
        // Touching the good trigger ends the obstacle through the same ZhangAiBoom path.
        _goodTrigger.SetTouchDo(ZhangAiBoom);
    }


    private void SuiJiModel()
    {
        // Setting isChange first keeps the random choice from being made again until ResetDatas.
        isChange=true;
        _IdelModel.SetActive(false);
        // A roll above GoodGaiLV (50) picks the bad model.
        if (RandomEx.ForLoopNext(0, 100)>GoodGaiLV)//坏模型
        {
            _badZhangAI.SetActive(true);
            _goodZhangAI.SetActive(false);
            mAudioService.PlaytAudio("SFX_ElectircSword_Attack");
        }
        else//好模型
        {
            _badZhangAI.SetActive(false);
            _goodZhangAI.SetActive(true);
            mAudioService.PlaytAudio("SFX_GetDiamond");
        }
    }
    

    protected override void Update()
    {
        distanceWithPlayer = transform.position.z - curPlay.transform.position.z;
        //变身距离
        if (distanceWithPlayer < BianShenJuLi && distanceWithPlayer>0&& !isChange)
        {
            SuiJiModel();
        }
        if (isStartMove)
        {
            UpDateMoveDo();
        }
        if (distanceWithPlayer < XiaoShiJuLi)
        {
            ZhangAiBoom();
        }
    }

    //变好的概率
    int GoodGaiLV=50;
    //变换形态的距离
    int BianShenJuLi=35;

    public override void ZhangAiBoom()
    {
        base.ZhangAiBoom();
        _badZhangAI.SetActive(false);
        _goodZhangAI.SetActive(false);
        _IdelModel.SetActive(true);
    }

    public override void ResetDatas()
    {
        base.ResetDatas();
        isChange=false;
        _badZhangAI.SetActive(false);
        _goodZhangAI.SetActive(false);
        _IdelModel.SetActive(true);
    }
}
