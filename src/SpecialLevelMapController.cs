/*
 * Lets the player pick one of four level-map modes (0 for random, 1 to 3 for fixed maps) and
 * reloads the scene with the chosen one. Each mode button leads to ShowWarning, which either
 * refuses the mode already stored in the game statistics service with a popup, or records the
 * pending number in ModelNomber and opens the confirmation panel. Confirming through
 * SpecialLevelMapControl writes ModelNomber to the service, recolors the buttons and starts the
 * scene load.
 */
using BrireRel;
using UnityEngine;

public class SpecialLevelMapController : MonoBehaviour
{
    [SerializeField]
    private GameObject GobjChooseMapBtns;

    [SerializeField]
    private GameObject SpecialLvMapConfirm;

    [SerializeField]
    private UILabel LabConfirmTips;

    [SerializeField]
    private GameObject Map0;

    [SerializeField]
    private GameObject Map1;

    [SerializeField]
    private GameObject Map2;

    [SerializeField]
    private GameObject Map3;

    /// <summary>
    /// Pending choice, set only by ShowWarning and written out by SpecialLevelMapControl.
    /// </summary>
    private int ModelNomber = 0;

    private void Start()
    {
        GobjChooseMapBtns.SetActive(true);
        SpecialLvMapConfirm.SetActive(false);
        SetBtnBackGroundColor();
    }

    private void ClickMap1()
    {
        ShowWarning(1);
    }

    private void ClickMap2()
    {
        ShowWarning(2);
    }

    private void ClickMap3()
    {
        ShowWarning(3);
    }

    private void ReturnToNormalMapShowWarning()
    {
        ShowWarning(0);
    }

    private void ShowWarning(int Nomber)
    {
        // Picking the mode already stored changes nothing and only shows a popup.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetIsOpenSpecialLevelMapNomber() != Nomber)
        {
            ModelNomber = Nomber;
            ShowSpecialLevelMapWarning(Nomber);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup("该模式已选中，请勿重复选择");
        }
    }

    private void SpecialLevelMapControl()
    {
        // The mode is stored before recoloring because SetBtnBackGroundColor reads it back from
        // the service.
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetIsOpenSpecialLevelMapNomber(ModelNomber);
        SetBtnBackGroundColor();
        MgrLoadScene.instance.GoLoadScene();
    }
    private void ShowSpecialLevelMapWarning(int Nomber)
    {
        // Mode 0 gets the random-mode prompt; any other number is appended to the prompt, so 2
        // ends with "- 2".
        if (Nomber == 0)
        {
            LabConfirmTips.text = "是否开启随机关卡模式";
        }
        else
        {
            LabConfirmTips.text = "是否开启不随机关卡:模式 - " + Nomber.ToString();
        }

        SpecialLvMapConfirm.SetActive(true);
    }

    private void SetBtnBackGroundColor()
    {
        GameObject ComparedGobj = Map0;
        // Stored 2 makes Map2 pink and Map1 and Map3 grey; 0 or any value outside 1 to 3 keeps
        // Map0, which is never recolored, so all three turn grey.
        switch (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetIsOpenSpecialLevelMapNomber())
        {
            case 1:
                ComparedGobj = Map1; break;
            case 2:
                ComparedGobj = Map2; break;
            case 3:
                ComparedGobj = Map3; break;
        }

        SetColor(Map1, Map1.Equals(ComparedGobj));
        SetColor(Map2, Map2.Equals(ComparedGobj));
        SetColor(Map3, Map3.Equals(ComparedGobj));
    }

    private void SetColor(GameObject GobjBtn, bool Choosing)
    {
        Color32 ChooseColor = new Color32(255, 71, 144, 255);
        Color32 NotChooseColor = new Color32(46, 46, 46, 255);
        // Expects each button's first child to hold a UISprite on its own second child.
        GobjBtn.transform.GetChild(0).GetChild(1).GetComponent<UISprite>().color = Choosing ? ChooseColor : NotChooseColor;
    }

    private void CloseWarningWindow()
    {
        SpecialLvMapConfirm.SetActive(false);
    }
}
