/// <summary>
/// Declares a factory that builds a client from a user ID and SunnyChannel; TClient is covariant
/// and must implement ILiaoTianUserClient&lt;T&gt;.
/// </summary>
public interface ILiaoTianSDK<T, out TClient>
    where TClient : ILiaoTianUserClient<T>
{
  
    TClient BuildTalkClient(string userId, SunnyChannel channel);
}
