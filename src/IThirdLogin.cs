/*
 * Declares check and start login, each with success and string-message failure callbacks, plus
 * logout.
 */
using System;

public interface IThirdLogin
{
     void CheckLogin(Action onLoginSuccess, Action<string> onLoginFailed);
     void StartLogin(Action onLoginSuccess,Action<string> onLoginFailed);
     void Logout();
}
