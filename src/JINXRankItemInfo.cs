/*
 * Holds one ranking entry: nickname, picture string, best score, player id and extra data.
 */
using System;

public class JINXRankItemInfo : Serializable, IRankResult
{
    public string nick_name;
    public string pic_string;
    public int highest_score;
    public string player_id;
    public string exts;
}
