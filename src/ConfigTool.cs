/*
 * Loads a named text table through the shared download server, splits it into rows on '\n' and
 * each row into fields on tabs and spaces, then passes the fields through
 * DeleteStringBlank.DeleteBlank. Rows go either to a caller's callback or onto a new T's public
 * properties by position, giving a list or a keyed dictionary. Reading starts at a chosen row and
 * stops at the first blank row. Two helpers parse reward entries and vectors from string arrays.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

public static class ConfigTool
{
	/// <summary>
	/// With skipFirst true, row 0 (a header row) is skipped and reading starts at row 1.
	/// </summary>
	public static void LoadConfig(string configName, System.Action<string[]> forEach, bool skipFirst = true)
	{
		string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(configName).Split('\n');
		for (var i = skipFirst ? 1 : 0; i < lines.Length; i++)
		{
			// A row that is empty after trimming ends the whole load, not just that row, so
			// anything after a blank line is never read. A trailing '\n' gives an empty last
			// element, which stops the loop here.
			if (lines[i].Trim().Length == 0) break;
			string[] fields = lines[i].Split('\t', ' ');
			fields = DeleteStringBlank.DeleteBlank(fields);
			forEach(fields);
		}
	}

	/// <summary>
	/// Same as the overload above, but reading starts at the caller's firstIndex instead of row 0
	/// or 1.
	/// </summary>
	public static void LoadConfig(string configName, int firstIndex, System.Action<string[]> forEach)
	{
		string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(configName).Split('\n');
		for (var i = firstIndex; i < lines.Length; i++)
		{
			if (lines[i].Trim().Length == 0) break;
			string[] fields = lines[i].Split('\t', ' ');
			fields = DeleteStringBlank.DeleteBlank(fields);
			forEach(fields);
		}
	}

	public static List<T> LoadConfig<T>(string configName, bool skipFirst = true) where T : class, new()
	{
		List<T> configList = new List<T>();
		T config;
		// Column j maps to the j-th property returned here. Column order in the file must match
		// this property order.
		PropertyInfo[] fields = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
		int k;
		string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(configName).Split('\n');
		for (var i = skipFirst ? 1 : 0; i < lines.Length; i++)
		{
			if (lines[i].Trim().Length == 0) break;
			string[] datas = lines[i].Split('\t', ' ');
			datas = DeleteStringBlank.DeleteBlank(datas);
			config = new T();
			k = 0;
			for (var j = 0; j < fields.Length; j++)
			{
				// If a row has fewer fields than T has properties, datas[k++] runs past the end
				// and throws IndexOutOfRangeException.
				fields[j].SetValue(config, datas[k++].JiaFaLao());
			}
			configList.Add(config);
		}

		return configList;
	}

	public static Dictionary<int, T> LoadDicIntKeyConfig<T>(string configName, string KeyPropertyName, bool skipFirst = true) where T : class, new()
	{
		Dictionary<int, T> configList = new Dictionary<int, T>();
		T config;
		PropertyInfo[] allFieldInfos = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
		PropertyInfo _key;
		// The key column is the index of this property in allFieldInfos. For example, if it is the
		// second property, column 1 of each row is parsed as the int key.
		PropertyInfo keyInfo = typeof(T).GetProperty(KeyPropertyName, BindingFlags.Instance | BindingFlags.Public);
		System.Int32 key;
		string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(configName).Split('\n');
		for (var i = skipFirst ? 1 : 0; i < lines.Length; i++)
		{
			if (lines[i].Trim().Length == 0) break;
			string[] datas = lines[i].Split('\t', ' ');
			datas = DeleteStringBlank.DeleteBlank(datas);
			config = new T();
			key = int.Parse(datas[System.Array.IndexOf(allFieldInfos, keyInfo)]);
			for (var j = 0; j < allFieldInfos.Length; j++)
			{
				_key = allFieldInfos[j];
				if (!_key.Equals(keyInfo))
				{
					_key.SetValue(config, datas[j].JiaFaLao());
				}
			}
			// Dictionary.Add throws ArgumentException on a repeated key, so two rows with the same
			// key stop the load.
			configList.Add(key, config);
		}

		return configList;
	}
	
	public static Dictionary<string, T> LoadDicStringKeyConfig<T>(string configName, string KeyPropertyName, bool skipFirst = true) where T : class, new()
	{
		Dictionary<string, T> configList = new Dictionary<string, T>();
		T config;
		PropertyInfo[] allFieldInfos = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
		PropertyInfo _key;
		PropertyInfo keyInfo = typeof(T).GetProperty(KeyPropertyName, BindingFlags.Instance | BindingFlags.Public);
		string key;
		string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(configName).Split('\n');
		for (var i = skipFirst ? 1 : 0; i < lines.Length; i++)
		{
			if (lines[i].Trim().Length == 0) break;
			string[] datas = lines[i].Split('\t', ' ');
			datas = DeleteStringBlank.DeleteBlank(datas);
			config = new T();
			// The key is taken as the raw string, with no parsing, unlike the int-keyed version.
			key = datas[System.Array.IndexOf(allFieldInfos, keyInfo)];
			for (var j = 0; j < allFieldInfos.Length; j++)
			{
				_key = allFieldInfos[j];
				if (!_key.Equals(keyInfo))
				{
					_key.SetValue(config, datas[j].JiaFaLao());
				}
			}
			configList.Add(key, config);
		}
		return configList;
	}
	
    /// <summary>
    /// 通过字符串数组解析出奖励列表
    /// </summary>
    /// <param name="rewards">奖励信息</param>
    public static List<JinxReward> GetRewards(string[] rewards)
    {
        List<JinxReward> rews = new List<JinxReward>();
        for (int i = 0; i < rewards.Length; i++)
        {
            string[] data = rewards[i].Split(',');
            // Each entry is "type,count". For example, "gold,100" gives rewardType "gold" and
            // rewardCount 100. An entry without a comma throws on data[1].
            rews.Add(new JinxReward() { rewardType = data[0], rewardCount = int.Parse(data[1]) });
        }

        return rews;
    }
    
    
    public static UnityEngine.Vector3 GetVector3FromStringArray(string[] array)
    {
    	// The en-US culture makes '.' the decimal separator whatever the device culture is. For
    	// example, ["1.5","0","-2"] gives (1.5, 0, -2).
    	return new UnityEngine.Vector3(
	        float.Parse(array[0],new CultureInfo("en-US")),
	        float.Parse(array[1],new CultureInfo("en-US")),
	        float.Parse(array[2],new CultureInfo("en-US"))
        );
    }
}
