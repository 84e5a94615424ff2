/*
 * Places particle effects on parts of the role. Each public method packs the given scale, position
 * and Euler angles into a ParticalInstallData parented to the hand or body object set in the
 * inspector. It then passes that data to the base ShowPartical with null as the second argument.
 */
using UnityEngine;

public class GameRoleParticalManager : GameParticalManager
{
    /// <summary>
    /// Must be assigned in the inspector; if it is left empty, the methods that read its transform
    /// throw.
    /// </summary>
    [SerializeField] GameObject curHandGameObject;//双手指
    [SerializeField] GameObject curBodyGameObject;//身体
    [SerializeField] GameObject curLegGameObject;//脚
    /// <summary>
    /// Builds exactly the same install data as ShowHandPartical, parenting the effect to the hand
    /// object.
    /// </summary>
    public void IniteParticalManager(Vector3 LocalScale, Vector3 LocalPos, Vector3 LocalEulerAngles)
    {
        ParticalInstallData NeedInstallData = new ParticalInstallData();
        NeedInstallData.Parent = curHandGameObject.transform;
        NeedInstallData.LocalPos = LocalPos;
        NeedInstallData.LocalScale = LocalScale;
        NeedInstallData.LocalEulerAngles = LocalEulerAngles;
        ShowPartical(NeedInstallData, null);

    }
  
    public void ShowHandPartical(Vector3 LocalScale, Vector3 LocalPos, Vector3 LocalEulerAngles)
    {

        ParticalInstallData NeedInstallData = new ParticalInstallData();
        NeedInstallData.Parent = curHandGameObject.transform;
        NeedInstallData.LocalPos = LocalPos;
        NeedInstallData.LocalScale = LocalScale;
        NeedInstallData.LocalEulerAngles = LocalEulerAngles;
        ShowPartical(NeedInstallData, null);
    }

    public void ShowBodyParticalShowBodyPartical(Vector3 LocalScale, Vector3 LocalPos, Vector3 LocalEulerAngles)
    {

        ParticalInstallData NeedInstallData = new ParticalInstallData();
        // The only method here that parents to the body object; the others use the hand.
        NeedInstallData.Parent = curBodyGameObject.transform;
        NeedInstallData.LocalPos = LocalPos;
        NeedInstallData.LocalScale = LocalScale;
        NeedInstallData.LocalEulerAngles = LocalEulerAngles;
        ShowPartical(NeedInstallData, null);
    }

    public void RemovePartical()
    {
    }
}
