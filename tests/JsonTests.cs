/*
 * Seeds PlayerPrefs with two purchase records as JSON, loads them through BuyRecordsOpt, removes
 * one, then checks both the text written back and a fresh load.
 */
using LitJson;
using UnityEngine;
using Xunit;

// Purchases: BuyRecordsOpt keeps the purchases still being delivered in PlayerPrefs, as LitJson text.
public class JsonTests
{
    [Fact]
    public void BuyRecordsAreReadFromAndSavedToPlayerPrefsThroughLitJson()
    {
        // The two records share a user but differ in item, transaction and status, so each lookup
        // can be told apart.
        PlayerPrefs.SetString("BuyRecords",
            "[{\"item_id\":\"gem_1\",\"user_id\":\"u7\",\"transaction_id\":\"t1\",\"receipt\":\"r1\",\"pay_time\":\"p1\",\"status\":1}," +
            "{\"item_id\":\"gem_2\",\"user_id\":\"u7\",\"transaction_id\":\"t2\",\"receipt\":\"r2\",\"pay_time\":\"p2\",\"status\":0}]");
        BuyRecordsOpt.DoClear();
        BuyRecordsOpt.instance.init();
        BuyRecords first = BuyRecordsOpt.instance.GetBy("gem_1");
        Assert.Equal(("u7", "t1", "r1", 1), (first.user_id, first.transaction_id, first.receipt, first.status));

        BuyRecordsOpt.instance.RemoveBy("gem_1");
        // Parsing the stored text directly checks what RemoveBy wrote back, without going through
        // BuyRecordsOpt.
        JsonData saved = JsonMapper.ToObject(PlayerPrefs.GetString("BuyRecords"));
        Assert.Equal(1, saved.Count);
        Assert.Equal("gem_2", (string)saved[0]["item_id"]);

        BuyRecordsOpt.DoClear();
        BuyRecordsOpt.instance.init();
        // After reloading, gem_1 stays absent and gem_2 keeps its fields.
        Assert.Null(BuyRecordsOpt.instance.GetBy("gem_1"));
        Assert.Equal("t2", BuyRecordsOpt.instance.GetBy("gem_2").transaction_id);
    }
}
