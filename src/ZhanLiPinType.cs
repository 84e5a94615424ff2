/// <summary>
/// Nine reward kinds, numbered 0 to 8 by position, starting with Coin.
/// </summary>
public enum ZhanLiPinType
{
	Coin,
	Diamond,
	FeverChest,
	YuRenCoin,
	HuShiChest,
	HuoDongCoin,
	HuoDongCoin2,
	HuoDongChest,
	DuiHuanEventChest
}
