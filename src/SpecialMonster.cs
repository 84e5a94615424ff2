/*
 * Monster that never warns, never checks attack range and never turns to face the player, and
 * scores 2 plus twice its total blood. AfterReset sets treasureType to 0 and the die particle time
 * to 2, and PlayDieParticle passes both to the player's particle manager at offset z 10 under the
 * first child.
 */
using UnityEngine;

public class SpecialMonster : Monster
{
    int treasureType = 0;

    /// <summary>
    /// Example: a monsterTotalBlood of 5 gives 2 + 2 × 5 = 12.
    /// </summary>
    public override float GetMonsterFinalScore() {  return GetMonsterBasicScore() + 2.0f* monsterTotalBlood; }

    public override float GetMonsterBasicScore() { return 2.0f; }

    public override void AfterReset()
    {
        treasureType = 0;
        resetMonsterDieParticleTime = 2f;
    }

    public override void MonsterWarning()
    {

    }

    public override void CheckPlayAttackAnimationDistance()
    { 
     
    }

    public override void PlayDieParticle()
    {
        Player.sharedPlayer()
            .particleActiveManager
            .CreateSpecialMonsterDieFrontParticle(resetMonsterDieParticleTime, transform.GetChild(0),new Vector3(0f, 0f, 10f), treasureType);
    }

    public override void LookAt()
    {
       // Every call clears the flag, so this monster never looks at the player.
       isLookAtPlayer = false;
    }

    void GetGift()
    {
        var  value = Random.Range(0, 100);
        if(value >= 1)
        {
            treasureType = 1;
            if(ToolManager.sharedToolManager.inDoubleCoin)
                playerScript.ingamedatamanager.temporarySavePointDataManager.GainCoin(2);
            else
                playerScript.ingamedatamanager.temporarySavePointDataManager.GainCoin(1);
        }
        else
        {
            treasureType = 2;
            playerScript.ingamedatamanager.temporarySavePointDataManager.GainDiamond(1);
        }
    }
}
