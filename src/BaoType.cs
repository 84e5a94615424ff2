// 打包的渠道（DaBaoAutoTest 在 Inspector 上选择，缺省 Google）
public enum BaoType
{
    Google,
}
