// Stand-in for Unity's social platform (UnityEngine.Social, UnityEngine.SocialPlatforms ISocialPlatform/ILocalUser) and
// the iOS and Game Center namespaces the scripts import: there is no Game Center or Play Games account here, so the
// local user is not signed in and Authenticate answers false on a later frame.

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        public static ISocialPlatform Active { get; } = new SignedOutPlatform();
        public static ILocalUser localUser => Active.localUser;
    }
}

namespace UnityEngine.SocialPlatforms
{
    using System;

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        bool underage { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }

    internal sealed class SignedOutPlatform : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser => this;
        public string userName => "";
        public string id => "";
        public bool authenticated => false;
        public bool underage => false;
        public void Authenticate(Action<bool> callback) => DeviceAnswer.Later(() => callback?.Invoke(false));
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter { }

namespace UnityEngine.iOS { }
