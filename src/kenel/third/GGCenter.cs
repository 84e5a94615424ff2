/*
 * A GameCenter whose init and sign-out hooks do nothing, so it relies entirely on Social.localUser
 * authentication.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace kenel.third
{
    public class GGCenter :GameCenter
    {
        protected override void OnInit()
        {
        }


        protected override void OnSignOut()
        {
        }
    }
}
