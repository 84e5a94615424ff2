/*
 * Holds paired current and maximum values for HP, attack and defence, each kept as a string inside
 * a bindable property so that listeners registered through AddEvent hear about changes. AddValue
 * works through FaLaoHuHang: the stored string and the added string are both turned into ints with
 * JieFaLaoZheng, summed, and the sum is turned back with JiaFaLao before it is stored.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 战斗中基础数值
/// </summary>
public class BattleBaseData
{
    //基础血量
    public BattleBaseDataProperty CurXueHp = new BattleBaseDataProperty();
    public BattleBaseDataProperty MaxXueHp = new BattleBaseDataProperty();

    //基础攻击力
    public BattleBaseDataProperty CurATK = new BattleBaseDataProperty();//当前攻击力
    public BattleBaseDataProperty MaxATK = new BattleBaseDataProperty();//最大攻击力

    //基础防御力
    public BattleBaseDataProperty CurFangYu = new BattleBaseDataProperty();
    public BattleBaseDataProperty MaxFangYu = new BattleBaseDataProperty();

}

/// <summary>
/// 战斗中基础数值
/// </summary>
public class BattleBaseDataProperty
{
    //新增某个属性:
    public void AddValue(string addValue)
    {
        int curValue = FaLaoHuHang.JieFaLaoZheng(Value.Value);
        int addValueInt = FaLaoHuHang.JieFaLaoZheng(addValue);
 
        Value.Value = FaLaoHuHang.JiaFaLao(curValue + addValueInt);
    }

    //设置
    public void SetValue(string setValue)
    {
        // Stores the string exactly as given, so it must already be in a form JieFaLaoZheng
        // accepts if AddValue is called on this property later.
        Value.Value = setValue;
    }

    //拿取当前
    public string GetCurValue()
    {
        return Value.Value;
    }

    /// <summary>
    /// 注册属性数值更改方法:
    /// </summary>
    public void AddEvent(BindablePropertyValueChangeDelegate<string>.CallBack method, bool invokeOnAdded = false)
    {
        Value.AddEvent(method, -1, invokeOnAdded);
    }

    //用于设置属性的任意数据
    protected BindableProperty<string> Value = new BindableProperty<string>(true, null);
}
