/*
 * Reads a number from the default character id and stores a chosen character id in
 * SunnyPlayerPrefs under "C_ID".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Newtonsoft.Json.Serialization;
using PreviewLabs;
using System.IO.Compression;
using System.Security;

public class JinxPlayerServiceImpl : JinxPlayerService
{
    public int GetDefaultCharacterID()
    {
        // Takes characters three and four of the id, so "ab05" gives 5.
        return int.Parse(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetdefaultCharacterId().Substring(2, 2));
    }
    private static string CHARACTER_ID_KEY = "C_ID";

    public void SetDefaultCharacterID(int id)
    {
        SunnyPlayerPrefs.SetInt(CHARACTER_ID_KEY, id, true);
    }
}
