/// <summary>
/// Adds a group id and a star level to CiTiaoConfig. The setter stores the level with its
/// MD5Ex.encrypt digest, and the getter throws if they no longer match.
/// </summary>
public class ZBCTConfig : CiTiaoConfig
{
		public int GroupId;
		/// <summary>
		/// 星级
		/// </summary>
		private int _Level;
		public int StarLevel
		{
			get
			{
				if (!_md5_Level.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_Level)))
				{
					throw new System.Exception("== memory is changed,内存被修改了 ==");
				}
			return _Level;
	}
	set
	{
				_Level = value;
				_md5_Level = Core.Kernel.Cipher.MD5Ex.encrypt(_Level);
		}
	}
private string _md5_Level = "";
}
