/// <summary>
/// Holds five public per-monster values as plain fields, with no behavior.
/// </summary>
public class MonsterParameter
{
    public float advanceDistance;
    public float advanceVelcityZ;
    public float haveBloodOffset;
    public int monsterBlood;
    public float flyMonsterStartFollowY;
}
