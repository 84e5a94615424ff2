/*
 * Detail view for a weapon: its setters fill the name, intro, attack and bonus labels, toggle the
 * buff and effect panels, and load a model into Model_Parent.
 * JinxWeaponDetailWindowModel.SetWeapon calls them with data from one weapon, and the model
 * arrives later through an object pool callback.
 */
using Newtonsoft.Json.Linq;
using BrireRel;
using UnityEngine;
public class JinxWeaponDetailWindow : ViewBase
{
    [SerializeField]
    private UILabel label_WeaponIntro_Detail;
    [SerializeField]
    private UILabel label_WeaponTitle;
    [SerializeField]
    private UILabel label_ATK_Count;
    [SerializeField]
    private UILabel label_Multi_Count;
    [SerializeField]
    private GameObject button_Effect;
    [SerializeField]
    private GameObject button_Buff;
    [SerializeField]
    private GameObject WINDOWS_EFFCT;
    [SerializeField]
    private GameObject WINDOWS_BUFF;
    [SerializeField]
    private UILabel label_Buff;
    [SerializeField]
    private Transform Model_Parent;
    private GameObject model;
    public void SetWeaponInIntro(string intro)
    {
        label_WeaponIntro_Detail.SetTextEx( intro);
    }
    public void SetWeaponName(string weaponName)
    {
        label_WeaponTitle.SetTextEx( weaponName);
    }
    public void SetWeaponAtk(int cur, int max)
    {
        // Shows current over maximum attack; for example, cur 30 and max 120 give 30 / 120.
        label_ATK_Count.SetTextEx( string.Format("{0} / {1}", cur, max));
    }
    public void SetWeaponMulti(int multi)
    {
        // multi is already a whole percentage, so 12 shows as +12%.
        label_Multi_Count.SetTextEx( string.Format("+{0}%", multi));
    }
    public void SetWeaponBuff(NewBuffType buffType, string intro)
    {
        // The buff button and panel show only for a buff type other than NOTYPE; intro is a
        // language key looked up only in that case.
        bool b = buffType != NewBuffType.NOTYPE;
        button_Buff.gameObject.SetActive(b);
        WINDOWS_BUFF.gameObject.SetActive(b);
        if (b)
        {
            label_Buff.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(intro);
        }
    }
    public void SetWeaponEffect(ZuoLuoDaoGuangConfig DaoGuang)
    {
        bool b = DaoGuang.IsSpecial;
        button_Effect.gameObject.SetActive(b);
        WINDOWS_EFFCT.gameObject.SetActive(b);
    }
    public void SetWeaponModel(string path, ZBLocate Locate, int WeaponID)
    {
        if (model != null)
        {
            // The previous model goes back to the pool before the next one is requested.
            ObjectPool.DefaultObjectPool.returnObjectToPool(model);
        }
        ObjectPool.DefaultObjectPool.GetWeaponFromPool(path,
                                                       (gameobject) =>
                                                       {
                                                           // The model field is replaced only when the pool
                                                           // delivers the new object, which is then reset to
                                                           // zero position and rotation and unit scale under
                                                           // Model_Parent.
                                                           model = gameobject;
                                                           model.transform.SetParent(Model_Parent);
                                                           model.transform.localPosition = Vector3.zero;
                                                           model.transform.localEulerAngles = Vector3.zero;
                                                           model.transform.localScale = Vector3.one;
                                                           // Without a Locate, Model_Parent keeps whatever
                                                           // placement it had before.
                                                           if (Locate != null)
                                                           {
                                                               Model_Parent.localPosition = Locate.IconPocation;
                                                               Model_Parent.localEulerAngles = Locate.IconAngles;
                                                               Model_Parent.localScale = Locate.IconScale;
                                                           }
                                                           model.SetLayerEx(Model_Parent.gameObject.layer);
                                                       },
                                                       false);
    }
}
