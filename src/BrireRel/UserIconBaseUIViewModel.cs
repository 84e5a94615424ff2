/*
 * Picks an icon prefab path for a user icon and passes it to the bound view's LoadIconPrefab,
 * forwarding the layer options unchanged.
 */
using UnityEngine;
namespace BrireRel
{
    public abstract class UserIconBaseUIViewModel<T> : ViewModeBase<T> where T : UserIconBaseUIView
    {
        protected UserIcon curUserIcon;

        public virtual void SetUserIcon(UserIcon userIcon, bool needControlLayer = false, LayerEnum needControlLayerType = LayerEnum.Default)
        {
            
            mUIView.LoadIconPrefab(userIcon.PrePath, needControlLayer, needControlLayerType);
        }

        public virtual void SetUserIcon(string userIconName, bool needControlLayer = false, LayerEnum needControlLayerType = LayerEnum.Default)
        {
            string userIconPrePath;
            // The name watchdog01 maps to a fixed prefab path without a data lookup; userIconName
            // must be non-null, since Equals is called on it.
            if (userIconName.Equals("watchdog01"))
            {
                userIconPrePath = "UserIcon/WatchDog";
            }
            else
            {
                var iconData = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(userIconName, true);
                if (iconData == null)
                {
                    // When no icon data matches the sprite name, the data returned by
                    // GetMoRenICONData(0) is used instead, so a path is still loaded.
                    iconData = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICONData(0);
                }
                userIconPrePath = iconData.PrePath;
            }
            mUIView.LoadIconPrefab(userIconPrePath, needControlLayer, needControlLayerType);
        }

    }
}
