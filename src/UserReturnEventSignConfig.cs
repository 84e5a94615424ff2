/*
 * Stores HeiDongBiCount next to its MD5Ex digest, and the setter updates both together. The getter
 * recomputes the digest and throws if it no longer matches the stored one.
 */
using Core.Kernel.Cipher;

public class UserReturnEventSignConfig
{
	public string UniqueId;

	public int DayIndex;

	private string _md5_HeiDongBiCount = "";

	private int _HeiDongBiCount;

	public int HeiDongBiCount
	{
		get
		{
			if (!_md5_HeiDongBiCount.Equals(MD5Ex.encrypt(_HeiDongBiCount)))
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _HeiDongBiCount;
		}
		set
		{
			_HeiDongBiCount = value;
			_md5_HeiDongBiCount = MD5Ex.encrypt(_HeiDongBiCount);
		}
	}
}
