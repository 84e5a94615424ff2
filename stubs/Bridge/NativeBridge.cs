// Stand-in for the native bridge plug-in (EU_Bridge, EUP_JavaBridge; Bridge.Common, Bridge.InstagramApi): its C# side
// passes JSON commands and Java calls to the app's Android layer. There is no Android layer here: a command reaches
// nobody, so no answer comes back; a Java call returns the type's default; Instagram is not installed, so its
// listener hears an error at the end of a later frame.

using System;
using UnityEngine;

public static class EU_Bridge
{
    public static void Init() { }

    public static void Send(string json) { }

    public static void SendAndCall(string json, Action<string> onResult, string clazz = null) { }
}

public class EUP_JavaBridge
{
    public static readonly EUP_JavaBridge instance = new EUP_JavaBridge();

    public T call<T>(string clazz, string method, params object[] args) => default;
}

namespace Bridge.Common
{
    public interface IBridgeListener
    {
        void OnSuccess(string result);
        void OnError(int errCode, string errMsg);
        void OnCancel();
    }
}

namespace Bridge.InstagramApi
{
    using Bridge.Common;
    using UnityEngine;

    public static class InstagramApi
    {
        const int NotInstalled = -1;
        const string NotInstalledMessage = "Instagram is not installed";

        public static void Init(IBridgeListener listener) => Fail(listener);
        public static bool IsInstalled() => false;
        public static void ShareImage(string imagePath, IBridgeListener listener) => Fail(listener);
        public static void ShareLink(string linkUrl, IBridgeListener listener) => Fail(listener);
        public static void ShareVideo(string videoUrl, IBridgeListener listener) => Fail(listener);

        static void Fail(IBridgeListener listener) => DeviceAnswer.Later(() => listener?.OnError(NotInstalled, NotInstalledMessage));
    }
}
