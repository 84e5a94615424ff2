/*
 * Produces sea coin pattern names in sequence and loads the level data for each from the player's
 * level manager. The first five calls pick a random name from sea_lv1 to sea_lv4, the sixth
 * returns sea_lv_end, and every later call returns sea_lv_dummy. ResetSeaPattern sets the counter
 * back to zero.
 */
using UnityEngine;

public class SeaCoinSelector : PatternSelector
{
    private void Awake() {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_RESET_SEA_PATTERN);
    }

    private int patternIdx = 0;

    private void ResetSeaPattern() {
        patternIdx = 0;
    }

    protected override string GetNormalPattern() {

        // for last part 
        if(patternIdx == 5)
        {
            // The increment pushes all later calls into the dummy branch, so the end pattern is
            // returned only once per reset.
            patternIdx++;
            return "sea_lv_end";
          
        }
        if(patternIdx > 5)
        {
            return "sea_lv_dummy";
     
        }
      
        // With integer arguments, Random.Range excludes the upper bound, so rand is 1 to 4.
        int rand = UnityEngine.Random.Range(1, 5);
        patternIdx++;
        return "sea_lv" + rand;
    }

    public override LevelData getNextPatternObjectData()
    {
        string pattern = GetNormalPattern();
        return Player.sharedPlayer().levelManager.GetCurrentLevelDataForOtherMode(pattern);
    }
}
