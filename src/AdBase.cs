/*
 * Holds the identity of one ad (name, type, page, id) plus load timestamps; page and adId stay
 * empty strings unless the four-argument constructor sets them.
 */
using Newtonsoft.Json;

public class AdBase
{
    public string page = "";
    public string adId = "";
    public string type;
    public string name;
    public long adStartLoadTime;
    public long adLoadedTime;
    public long lastLoadFailedTime;
    public AdBase(string adName, string adType)
    {
        type = adType;
        name = adName;
 
    }

    public AdBase(string adName,string adType,string adPage,string id)
    {
        name = adName;
        type = adType;
        page = adPage;
        adId = id;
    }


}
