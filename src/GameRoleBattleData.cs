/*
 * Battle data for the player role: current and maximum fever energy, plus four bindable flags that
 * all start false, including tread readiness and guidance.
 */
using UnityEngine;

public class GameRoleBattleData : BattleBaseData
{
    public BattleBaseDataProperty CurFeverEnergy = new BattleBaseDataProperty();    //大招的数据
    public BattleBaseDataProperty MaxFeverEnergy = new BattleBaseDataProperty();
    public BindableProperty<bool> isWuDi = new BindableProperty<bool>(false);
    public BindableProperty<bool> beAttacking = new BindableProperty<bool>(false);
    public BindableProperty<bool> isReadyTread = new BindableProperty<bool>(false);    //当前方向是否可以踩靶
    public BindableProperty<bool> isInGuide = new BindableProperty<bool>(false);    //是否靶机引导
}
