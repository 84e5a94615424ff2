/*
 * Gives other code typed access to the components of a character prefab that are wired up in the
 * Inspector. It holds one serialized reference per component and a getter for each. Each getter
 * returns its field as it was assigned, or null if it was never set.
 */
using UnityEngine;

public class CharacterPrefabComponents : MonoBehaviour {

    [SerializeField]
    ModelNodeAttrs mModelNodeAttrs;

    [SerializeField]
    Animator mCharacterAnimator;

    [SerializeField]
    SwitchLaneAnimationPlayerNew mSwitchLaneAnimationPlayerNew;

    [SerializeField]
    CharacterSpecialBoneCache mCharacterSpecialBoneCache;

    [SerializeField]
    GameobjectRotationControl mGameObjectRotationControl;

    [SerializeField]
    JieSuanTimeScale mJieSuanTimeScale;

	public ModelNodeAttrs GetModelNodeAttrs () {
        return mModelNodeAttrs;
	}

    public Animator GetCharacterAnimator()
    {
        return mCharacterAnimator;

    }
    public SwitchLaneAnimationPlayerNew GetSwitchLaneAnimationPlayerNew()
    {
        return mSwitchLaneAnimationPlayerNew;

    }
    public CharacterSpecialBoneCache GetCharacterSpecialBoneCache()
    {
        return mCharacterSpecialBoneCache;
    }
    public GameobjectRotationControl GetGameObjectRotationControl()
    {
        return mGameObjectRotationControl;
    }
    public JieSuanTimeScale GetJieSuanTimeScale()
    {
        return mJieSuanTimeScale;
    }
}
