/*
 * Extends UIJinDuTiaoView with an ad bonus section and a button row. SetCurAdPlus writes the same
 * "+N" text to two labels. SetCurAdState swaps the ad button and its background between the
 * available and watched states. ShowMaxRedPoint keeps the inherited behaviour and also toggles the
 * full and not-full titles.
 */
using BrireRel;
using UnityEngine;

public class DaBaYiChuWindowUIView:UIJinDuTiaoView
{
       [SerializeField] UILabel      AdPlus;
       [SerializeField] UILabel      AdPlus2;
       [SerializeField] GameObject   AdPlusBgCan;
       [SerializeField] GameObject   AdPlusBgNotCan;
       
       [SerializeField] GameObject   AdButton;
       [SerializeField] GameObject   AdTomorrowButton;
       [SerializeField] UISprite     AdJiaCangTuPian;
       [SerializeField] GameObject   gobjLianXiBtn;
       
       [SerializeField] GameObject gobjMaxTitle; //已满
       [SerializeField] GameObject gobjNotMaxTitle;//未满


       public void SetCurAdPlus(int plus)
       {
              // For example, plus 5 shows "+5" on both labels, and -2 shows "+-2".
              UIViewEx.SetTextEx(AdPlus,string.Format("+{0}",plus));
              UIViewEx.SetTextEx(AdPlus2,string.Format("+{0}",plus));
       }

       public void SetCurAdState(bool isWatched)
       {
              // With isWatched true, AdButton and AdPlusBgCan hide while AdTomorrowButton and
              // AdPlusBgNotCan show; false reverses all four.
              UIViewEx.SetActiveEx(AdButton,!isWatched);
              UIViewEx.SetActiveEx(AdTomorrowButton,isWatched);
              
              UIViewEx.SetActiveEx(AdPlusBgCan,!isWatched);
              UIViewEx.SetActiveEx(AdPlusBgNotCan,isWatched);
       }

       public void SetJiaCangTuPian(GoodsInfo HuoBiGoods)
       {
              BrireRel_Extension.spriteName_UIAtlas(AdJiaCangTuPian,HuoBiGoods);
       }

       public void ShowLianXiBtn(bool show)
       {
              gobjLianXiBtn.SetActive(show);
       }

       public override void ShowMaxRedPoint(bool show)
       {
              // The base call comes first so the inherited red point still updates.
              base.ShowMaxRedPoint(show);
              // The two titles are always set to opposite states, so only one shows.
              gobjMaxTitle.SetActive(show);
              gobjNotMaxTitle.SetActive(!show);
       }
}
