/*
 * Keeps a running bonus total for each pair of CiTiaoType and CiTiaoJiaChengType, built up from
 * items. CiTiaoConfig holds one item's pair and amount. AddCiTiaoValue registers the item id and
 * adds the amount to that pair's total, and CuteCiTiaoValue subtracts it again. GetValue reads the
 * total and returns 0 for a pair never added. Registered item ids stop an id from counting twice
 * before it is removed.
 */
using System.Collections.Generic;
using Core.Kernel.Cipher;
using System;

public class CiTiaoConfig
{
    public CiTiaoType Type;
    public CiTiaoJiaChengType JiaChengType;
    private float _JiaChengCount;
    private string _md5_JiaChengCount="";
    /// <summary>
    /// The getter recomputes the MD5Ex digest of the float and throws if it differs from the digest
    /// the setter saved, so the value must be written only through this property.
    /// </summary>
    public float JiaChengCount
    {
        get
        {
            if (!_md5_JiaChengCount.Equals(MD5Ex.encrypt(_JiaChengCount)))
            {
                throw new Exception("== memory is changed,内存被篡改 ==");
            }
            return _JiaChengCount;
        }
        set
        {
            _JiaChengCount = value;
            _md5_JiaChengCount = MD5Ex.encrypt(_JiaChengCount);
        }
    }
}

public static class CiTiaoJiaCheng
{
	private class CiTiao
	{
		public CiTiaoType Type;
		public CiTiaoJiaChengType JiaChengType;
		public CiTiao(CiTiaoType type, CiTiaoJiaChengType jiaChengType)
		{
			this.Type = type;
			this.JiaChengType = jiaChengType;
		}

		public override bool Equals(object obj)
		{
			if (obj != null && obj is CiTiao)
			{
				CiTiao ct = obj as CiTiao;
				return this.Type == ct.Type && this.JiaChengType == ct.JiaChengType;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// int.GetHashCode returns the value itself, so Type 3 with JiaChengType 5 hashes to 3 ^ 5
		/// = 6; Equals still tells apart pairs that collide.
		/// </summary>
		public override int GetHashCode()
		{
			int h1 = (int)this.Type;
			h1 = h1.GetHashCode();
			int h2 = (int)this.JiaChengType;
			h2 = h2.GetHashCode();
			return h1 ^ h2;
		}
	}


    private static Dictionary<CiTiao, float> CiTiaoValue = new Dictionary<CiTiao, float>();
    private static List<string> OnCiTiaoItem = new List<string>();

    public static void AddCiTiaoValue(string itemId,CiTiaoConfig config)
    {

        if (OnCiTiaoItem.Contains(itemId))//有道具对加成已经生效了，跳过
        {
            return;
        }
        // Totals are keyed by the pair, not by the item, so two items with the same pair add into
        // one entry.
        OnCiTiaoItem.Add(itemId);
        CiTiao key = new CiTiao(config.Type, config.JiaChengType);
        if (CiTiaoValue.ContainsKey(key))
        {
            CiTiaoValue[key] += config.JiaChengCount;
        }
        else
        {
            CiTiaoValue.Add(key, config.JiaChengCount);

        }
    }

    public static void CuteCiTiaoValue(string itemId, CiTiaoConfig config)
    {

        if (!OnCiTiaoItem.Contains(itemId))//该道具的加成没有生效，跳过
        {
            return;
        }
        CiTiao key = new CiTiao(config.Type, config.JiaChengType);
        if (CiTiaoValue.ContainsKey(key))
        {
            CiTiaoValue[key] -= config.JiaChengCount;
            // The id is released only when the pair has a total; otherwise it stays registered,
            // and a later AddCiTiaoValue for it is skipped.
            OnCiTiaoItem.Remove(itemId);
        }
    }

    public static float GetValue(CiTiaoType type, CiTiaoJiaChengType jiaChengType)
    {
        CiTiao key = new CiTiao(type, jiaChengType);
        float value;
        if(CiTiaoValue.TryGetValue(key,out value))
        {
            return value;
        }
        else
        {
            return 0;
        }
    }
}
