/*
 * Adds two string fields, SongTimes and SongCount, to the inherited HuoBiCount and SaleDataBase
 * members.
 */
using Newtonsoft.Json;
public class HeiDongCuXiaoConfig : HeiDongCuXiaoConfigBase
{
    public string SongTimes;
    public string SongCount;


}
