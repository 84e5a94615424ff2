/*
 * Controls the UI character model. Awake stores the instance for sharedPlayer and shows the player
 * instead of the joker. Start loads the default character's model into the player object, then
 * hides the model and its shadow until ShowPlayer(true).
 */
using UnityEngine;
using BrireRel;

public class UiPlayer : MonoBehaviour
{
    [SerializeField]
    GameObject gobjModelParent = null;

	[SerializeField]
	GameObject gobjPlayer = null;

	[SerializeField]
	GameObject gobjJoker = null;

    [SerializeField]
    GameObject gobjShadow = null;

	private static UiPlayer _sharedUiPlayer = null;
	/// <summary>
	/// Returns null until some UiPlayer's Awake has run.
	/// </summary>
	public static UiPlayer sharedPlayer()
	{
		if( _sharedUiPlayer == null )
		{

		}
		return _sharedUiPlayer;
	}

	bool isInit = false;
	bool isShowJoker = false;

	void Awake () 
	{
		_sharedUiPlayer = this;

		Init();
	}

	void Start () 
	{
		int charid = JinxServiceFactory.SharedJinxServiceFactory( ).GetJinxPlayerService( ).GetDefaultCharacterID( );

		ExPub4GameObject.ShowModel( gobjPlayer.transform, charid, false );

        ShowPlayer(false);
	}

	private void Init()
	{
		if( isInit == true )
		{
			return;
		}
		isInit = true;

		ShowPlayerOrJoker( false );
	}

	public void ShowPlayer( bool show )
	{
		gobjModelParent.SetActiveEx( show );

        gobjShadow.SetActiveEx(show);
	}

	public void ShowPlayerOrJoker( bool showJoker )
	{
		gobjPlayer.SetActiveEx( !showJoker );
		gobjJoker.SetActiveEx( showJoker );

		// The refresh is posted only on a switch from joker back to player; isShowJoker starts
		// false, so the call from Init posts nothing.
		if( isShowJoker == true
			&& showJoker == false )
		{
			NotificationCenter.DefaultCenter.PostNotification( this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH );
		}

		isShowJoker = showJoker;
	}

	public void CheckRedPoint()
	{
		NotificationCenter.DefaultCenter.PostNotification( this , JinXNotificationConstant.JINX_CHECK_HAVE_REDPOINT );
	}
}
