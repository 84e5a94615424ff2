/*
 * Presents the factory's charge state: a current/max label, a max label, a progress slider whose
 * background turns red, yellow or green by threshold, and floating deduction items. Deductions are
 * queued and shown one every 0.16 seconds by a single coroutine. Each item comes from the shared
 * object pool and is parented alternately under the first two configured transforms. The view also
 * toggles the charging and full visuals, a skip button, a battery count label and a level-up
 * particle with sound.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class GongChangDianLiangView : ViewBase 
{
    [SerializeField]
    private UILabel _labChongDianLiangValue;
    [SerializeField]
    private UILabel _labMaxDianLiangValue;
    [SerializeField]
    private UISlider _sliderDianLiangJinDuTiao;
    [SerializeField]
    private UISprite _SliderBG;

    [SerializeField]
    private GameObject _gobjChongDian;
    [SerializeField]
    private GameObject _gobjMaxDian;
    [SerializeField]
    private GameObject _gobjSkipButton;

    [SerializeField]
    private List<Transform> _TranjJianDianParent;
    [SerializeField]
    private GameObject _gobjLevelUpPartical;
    [SerializeField]
    private UILabel _LabDianChiCount;

     public override void DoShow()
     {
         base.DoShow();
         // The level-up particle is hidden on every show, so a run left over from before is not
         // visible.
         _gobjLevelUpPartical.SetActive(false);
     }
     public void SetChongDianState(bool chongDian)
     {
         _gobjMaxDian.SetActive(!chongDian);
         _gobjChongDian.SetActive(chongDian);
     }

     public void ShowSkipButton(bool show)
     {
         _gobjSkipButton.SetActive(show);
     }
     public void SetChongDianLiang(int dianLiang, int MaxDianLiang)
     {
         _labChongDianLiangValue.SetTextEx($"{dianLiang} / {MaxDianLiang}");
     }  public void SetMaxDianLiang(int MaxDianLiang)
     {
         _labMaxDianLiangValue.SetTextEx(MaxDianLiang);
     }

     public void SetDianLiangSlider(float Value, bool NeedTweenSlidr)
     {
         // With tweening, the slider moves from its current value to the target over 0.1 seconds
         // and is recoloured on each step; otherwise it is set and coloured at once.
         if (NeedTweenSlidr)
         {
             DOTween.To(() => { return _sliderDianLiangJinDuTiao.value; }, x => { _sliderDianLiangJinDuTiao.value = x; ChangeSliderColor(x);}, Value, 0.1f);
         }
         else
         {
             _sliderDianLiangJinDuTiao.value = Value;
             ChangeSliderColor(Value);
         }

         void ChangeSliderColor(float CurVlaue)
         {
             // The colour is chosen from the target Value: below 0.3 is red, 0.3 up to 0.6 is
             // yellow, and 0.6 or more is green, so 0.45 gives yellow.
             if (Value < 0.3f)
             {
                 _SliderBG.color = Color.red;
             }
             else if (Value >= 0.3f && Value < 0.6f)
             {
                 _SliderBG.color = Color.yellow;
             }
             else
             {
                 _SliderBG.color = Color.green;
             }
         }
     }

     #region 扣电实现
     /// <summary>
     /// Holds the pending deduction amounts, which StartKouDianQueue drains in arrival order.
     /// </summary>
     Queue<int> DianLiangList = new Queue<int>();
     /// <summary>
     /// One cached wait object is reused for every step, so each step does not allocate a new yield
     /// instruction.
     /// </summary>
     WaitForSeconds waitNewKouDianItem  = new WaitForSeconds(0.16f);

     /// <summary>
     /// 添加扣电队列
     /// </summary>
     /// <param name="dianLiang"></param>
     public void AddKouDianQueue(int dianLiang)
     {
         DianLiangList.Enqueue(dianLiang);
         // isOnQueue keeps a single coroutine running; amounts added while it runs are picked up
         // by its loop. The coroutine is started by name, so the string must match the method
         // name.
         if (!isOnQueue)
         {
             isOnQueue = true;
             StartCoroutine("StartKouDianQueue");
         }
     }

     bool isOnQueue = false;
     private int CurParentIndex;

     IEnumerator StartKouDianQueue()
     {
         while (DianLiangList.Count > 0)
         {
             ShowJianDian(DianLiangList.Dequeue());
             yield return waitNewKouDianItem;
         }

         // The flag is cleared only once the queue is empty, so the next AddKouDianQueue starts a
         // fresh coroutine.
         isOnQueue = false;
     }
     /// <summary>
     /// 减电值
     /// </summary>
     /// <param name="ShowJianCount"></param>
     public void ShowJianDian(int ShowJianCount)
     {
         // When the first parent holds no items, alternation restarts from it.
         if (_TranjJianDianParent[0].childCount <= 0)
         {
             CurParentIndex = 0;
         }

         ObjectPool.DefaultObjectPool.GetObjectFromPool("BigEvent/LvShui/KouDian", (gobj) =>
         {
             GameObject ItemGobj = gobj;
             // The index wraps to 0 or 1 before use, so items alternate 0, 1, 0, 1 and the list
             // needs at least two entries. The index is read when the pool callback runs.
             gobj.transform.parent = _TranjJianDianParent[CurParentIndex %= 2];
             CurParentIndex++;
             ItemGobj.transform.localPosition = Vector3.zero;
             ItemGobj.transform.localScale = Vector3.one;
             var ItemViewModel = ItemGobj.GetComponent<GongChangKouDianViewModel>();
             ItemViewModel.SetValue(ShowJianCount);
             ItemViewModel.ShowView();
         });
     }

     #endregion

     /// <summary>
     /// 电厂升级展示特效
     /// </summary>
     private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
     public void DianChangLevelUpShow()
     {   mAudioService.PlaytAudio("SFX_GongChangSJ");

         // Switching the particle off and then on restarts it even if it is already showing.
         _gobjLevelUpPartical.SetActive(false);
         _gobjLevelUpPartical.SetActive(true);
     }

     public void SetLabDianChiCount(int count)
     {
         // A count of zero or less clears the label; a count of 3 shows "x3".
         _LabDianChiCount.SetTextEx(count > 0 ? $"x{count}" : "");
     }
}
