/*
 * Sets up a role on Awake. It adds the state, speed, animation and particle manager components to
 * the same GameObject. It then initialises the state manager with this manager and the animation
 * manager with the Inspector-assigned Animator. All components are added before any init call, so
 * each one exists when the init steps run.
 */
using UnityEngine;

public class GameRoleManager : MonoBehaviour
{
    /// <summary>
    /// This must be assigned in the Inspector; it is passed straight to IniteAnimatorManager.
    /// </summary>
    [SerializeField] Animator curAnimator;
    GameRoleStateManager curPlayerStateManager;
    GameRoleDataSpeedDataManager curPlayerGameSpeedDataManager;
    GameRoleAnimationManager curPlayerAnimationManager;
    GameRoleParticalManager curPlayerParticalManager;
    GameBuffManagerBase curPlayerBuffManager;
    void Awake()
    {
        // The order matters: IniteFun calls methods on the components that IniteVariable creates.
        IniteVariable();
        IniteFun();
    }


    void IniteVariable()
    {
        curPlayerStateManager = gameObject.AddComponent<GameRoleStateManager>();
        curPlayerGameSpeedDataManager = gameObject.AddComponent<GameRoleDataSpeedDataManager>();
        curPlayerAnimationManager = gameObject.AddComponent<GameRoleAnimationManager>();
        curPlayerParticalManager = gameObject.AddComponent<GameRoleParticalManager>();

    }

    void IniteFun()
    {
        InitePlayerStateManager();
        InitePlayerAnimationManager();
        InitePlayerParticalManager();
    }

    void InitePlayerStateManager()
    {
        curPlayerStateManager.InitePlayerState(this);
    }

    void InitePlayerAnimationManager()
    {
        curPlayerAnimationManager.IniteAnimatorManager(curAnimator);
    }

    void InitePlayerParticalManager()
    {
    }

}
