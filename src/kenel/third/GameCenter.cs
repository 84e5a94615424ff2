/*
 * Wraps Unity's Social.localUser authentication for subclasses. SignIn runs the subclass OnInit
 * once, stores the callback and starts authentication; HandleAuthenticated records the user id and
 * name on success and then passes the result to that callback. SignOut calls the subclass hook
 * only after initialization and only while the user is authenticated.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

namespace kenel.third
{
    public abstract class GameCenter
    {
        public string m_uid { get; private set; }
        public string m_uname { get; private set; }

        protected bool _isInit = false;
        protected bool isDebug = false;
        protected Action<bool> m_callLogin;

        protected abstract void OnInit();
        protected abstract void OnSignOut();


        public void SignIn(Action<bool> callLogin)
        {
            if (!this._isInit)
            {
                OnInit();
                this._isInit = true;
            }
            // Each call replaces the stored callback, so only the most recent caller is notified.
            m_callLogin = callLogin;

            Social.localUser.Authenticate(HandleAuthenticated);

        }

        void HandleAuthenticated(bool success)
        {

            if (success)
            {
                var userInfo = string.Format("UserName:[{0}],nUser ID:[{1}], nIsUnderage: [{2}]", Social.localUser.userName, Social.localUser.id, Social.localUser.underage);
                Log(userInfo);
                // The id and name are stored only on success; after a failure they keep any
                // earlier values.
                m_uid = Social.localUser.id;
                m_uname = Social.localUser.userName;

            }
            else
            {
                Debug.LogError("==  Authenticate 登录失败 ==");
            }

            m_callLogin?.Invoke(success);

        }

        public bool IsSignIn { get { return Social.localUser.authenticated; } }
        protected ISocialPlatform Active { get { return Social.Active; } }

        //登出
        public void SignOut()
        {
            if (!this._isInit)
            {
                return;
            }
            if (IsSignIn)
            {
                OnSignOut();
            }
        }

        protected void Log(object msg)
        {
            // Messages are dropped unless isDebug is set, which no code here does.
            if (msg == null || !isDebug)
                return;
            Debug.Log("== GameCenter ==" + msg);
        }
    }
}
