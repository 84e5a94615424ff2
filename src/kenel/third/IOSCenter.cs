using UnityEngine;
using UnityEngine.SocialPlatforms;


namespace kenel.third
{
    public class IOSCenter :GameCenter
    {

        protected override void OnInit()
        {
        }

        protected override void OnSignOut()
        {
            //This is a no-op , no signout process available.
        }

    }
}
