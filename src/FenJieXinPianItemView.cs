/*
 * Item view for one decomposable material. It shows the material's count and grade text, and shows
 * the plus or minus button according to its selection state. It also holds a model taken from the
 * shared object pool under ModelParent until RestView returns it.
 */
using UnityEngine;
using BrireRel;


public class FenJieXinPianItemView : UISprLabView
{
    [SerializeField]
    private UILabel _caiLiaoCount;

    [SerializeField]
    private GameObject _jianButton;

    [SerializeField]
    private GameObject _jiaButton;

    /// <summary>
    /// 模型挂载节点
    /// </summary>
    [SerializeField]
    private Transform ModelParent;
    private GameObject _curEquipPartModel;

    public void IniteModel(string ModelLuJin,Vector3 startScale,Vector3 startLocPos,Vector3 startEulerAngles)
    {
        // The model field and its transform are set inside the pool callback, so
        // _curEquipPartModel holds the model only after that callback has run.
        ObjectPool.DefaultObjectPool.GetObjectFromPool(ModelLuJin, (gameobject) =>
        {
            _curEquipPartModel = gameobject;
            _curEquipPartModel.transform.parent = ModelParent;
            _curEquipPartModel.transform.localScale = startScale;
            _curEquipPartModel.transform.localPosition = startLocPos;
            _curEquipPartModel.transform.localEulerAngles = startEulerAngles;
        });
    }



    public void SetCaiLiaoCount(int Count)
    {
        _caiLiaoCount.SetTextEx(Count.ToString());
    }

    public void SetCaiLiaoState(FenJieItemState ItemState)
	{
        // CanChoose shows only the add button and IsChoose only the reduce button; any other state
        // hides both.
        _jiaButton.SetActiveEx(ItemState == FenJieItemState.CanChoose);
        _jianButton.SetActiveEx(ItemState == FenJieItemState.IsChoose);
    }

    public void SetItemPinJie(ItemPinJie pinJie)
    {
        SetUILabel(pinJie.ToString());
    }

    public void RestView()
	{
		ObjectPool.DefaultObjectPool.returnObjectToPool(_curEquipPartModel);
	}
}
