/*
 * On Awake, reads the active scene's name into a bindable property whose event shows at most one
 * of three assigned objects, the one matching the home, game or load scene, and hides the rest.
 * When the result-page check below is true, all three are hidden.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameObjectChangerByScene : MonoBehaviour
{
	[SerializeField]
	private GameObject ShowByHome;

	[SerializeField]
	private GameObject ShowByGame;

	[SerializeField]
	private GameObject ShowByLoad;

	[SerializeField]
	private bool NeedHideInResultPage;

	private BindableProperty<string> mSceneName;

	/// <summary>
	/// True only when NeedHideInResultPage is set, a shared player exists and that player reports
	/// being in the result page.
	/// </summary>
	private bool mSepcialHideTiaoJian
	{
		get
		{
			if (NeedHideInResultPage && Player.sharedPlayer() != null)
			{
				return Player.sharedPlayer().isInResult;
			}
			return false;
		}
	}

	private void Awake()
	{
		if (mSceneName == null)
		{
			mSceneName = new BindableProperty<string>().AddEvent(delegate(string value)
			{
				UIViewEx.SetActiveEx(ShowByHome, value == "SC_Home" && !mSepcialHideTiaoJian);
				UIViewEx.SetActiveEx(ShowByGame, value == "SC_Game" && !mSepcialHideTiaoJian);
				UIViewEx.SetActiveEx(ShowByLoad, value == "SC_Load" && !mSepcialHideTiaoJian);
			});
		}
		mSceneName.Value = SceneManager.GetActiveScene().name;
	}
}
