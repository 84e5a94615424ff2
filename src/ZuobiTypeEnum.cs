// 作弊的种类（GameGate.ShowYouCHEATme 记名字）
public enum ZuobiTypeEnum
{
    ZuoBiBao,
}
