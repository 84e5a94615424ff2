// Stand-in for Unity's Android bridges (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy, AndroidJNI, AndroidJNIHelper,
// jvalue; UnityEngine.Android Permission, PermissionCallbacks): there is no Java VM here, so calls do nothing and return
// the type's default, except the build's channel that the game's Java layer reports (com.brirerel.AppConstant
// GetChIDHong, a SunnyChannel name): the setting JINX_CHANNEL, by default "Google", the Google Play build.
// No permission is granted unless a test grants it (Permission.Grant); a request for one is denied.

namespace UnityEngine
{
    using System;

    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => default;
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) =>
            className == "com.brirerel.AppConstant" && methodName == "GetChIDHong" && typeof(T) == typeof(string) ? (T)(object)Channel : default;
        public T Get<T>(string fieldName) => default;
        public T GetStatic<T>(string fieldName) => default;
        public IntPtr GetRawObject() => IntPtr.Zero;
        public IntPtr GetRawClass() => IntPtr.Zero;
        public void Dispose() { }

        static string Channel => Environment.GetEnvironmentVariable("JINX_CHANNEL") is string channel && channel != "" ? channel : "Google";
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    // A C# object that Java would call through an interface; nothing calls it here.
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }
    }

    public struct jvalue { }

    public static class AndroidJNI
    {
        public static IntPtr FindClass(string name) => IntPtr.Zero;
        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig) => IntPtr.Zero;
        public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID) => 0;
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) => IntPtr.Zero;
    }

    public static class AndroidJNIHelper
    {
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) => IntPtr.Zero;
        public static jvalue[] CreateJNIArgArray(object[] args) => new jvalue[args.Length];
    }

    // Device answers (a permission dialog, a sign-in) come at the end of a later frame of the frame loop.
    internal static class DeviceAnswer
    {
        internal static void Later(Action answer)
        {
            int frame = Time.frameCount;
            Action handler = null;
            handler = () =>
            {
                if (Time.frameCount == frame) return;
                EngineLoop.FrameEnd -= handler;
                EngineLoop.Guard(answer);
            };
            EngineLoop.FrameEnd += handler;
        }
    }
}

namespace UnityEngine.Android
{
    using System;
    using System.Collections.Generic;

    public struct Permission
    {
        public const string Camera = "android.permission.CAMERA";
        public const string ExternalStorageRead = "android.permission.READ_EXTERNAL_STORAGE";
        public const string ExternalStorageWrite = "android.permission.WRITE_EXTERNAL_STORAGE";

        static readonly HashSet<string> granted = new HashSet<string>();

        // For tests: the player allowed this permission.
        internal static void Grant(string permission) => granted.Add(permission);

        public static bool HasUserAuthorizedPermission(string permission) => granted.Contains(permission);

        public static void RequestUserPermission(string permission, PermissionCallbacks callbacks) =>
            DeviceAnswer.Later(() => callbacks?.Answer(permission, granted.Contains(permission)));
    }

    public class PermissionCallbacks : AndroidJavaProxy
    {
        public PermissionCallbacks() : base("com.unity3d.player.PermissionCallbacks") { }

        public event Action<string> PermissionGranted;
        public event Action<string> PermissionDenied;
        public event Action<string> PermissionDeniedAndDontAskAgain;

        internal void Answer(string permission, bool allowed) => (allowed ? PermissionGranted : PermissionDenied)?.Invoke(permission);
    }
}
