/*
 * Drives a set of NGUI popups that sit under this object's children, mostly fed by
 * NotificationCenter messages registered in Start. General messages queue in a static linked list:
 * GeneralPop appends to the list and shows the head, and GeneralPopClose drops the head, then
 * shows the next message or hides the panel. Short simple messages travel as a Hashtable built by
 * passShowSimpleMessage and are shown with DOTween scale and fade tweens by SimplePanelShow. A
 * confirm dialog keeps its callback in ensureClicle until EnsureClicle runs it. Start must run
 * first, because it sets simplePanel and the statics _Instance and thisObj.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ConmonPop : MonoBehaviour {
	

	public static string SIMPLE_MESSAGE_KEY = "SIMPLE_MESSAGE_KEY";
	public static string SIMPLE_IS_LOCAL_KEY = "SIMPLE_IS_LOCAL_KEY";
	public static string SIMPLE_MESSAGE_VECTOR3_KEY = "SIMPLE_MESSAGE_VECTOR3_KEY";
	public static string GENERAL_MESSAGE_KEY = "GENERAL_MESSAGE_KEY";

	
	/// <summary>
	/// Static, so every instance shares one queue; the head is the message currently on screen.
	/// </summary>
	static LinkedList<string> messages = new LinkedList<string>();
	GameObject simplePanel;

	/// <summary>
	/// These hold the running tweens of the current simple message so that a new show can kill
	/// them; SimplePanelActualHide clears both.
	/// </summary>
	Tweener tweenlabel;
	Tweener tweenBG;

	public static int GetMessageCount() {
		return messages.Count;
	}
	
	private void Start() {
		_Instance = this;
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_GENERAL_POP);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_GENERAL_POP_SIMPLE);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_CONTROL_POP_CONTROLLER);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SIMPLE_PANEL_SHOW);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SDK_DIF_ACCOUNT);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_GENERAL_NOTICE_SHOW);
		// Child 1 is the simple panel, and other methods reach child 0 (general popup), child 2
		// (notice) and child 5 (confirm) by index, so the child order must stay fixed.
		simplePanel = transform.GetChild(1).gameObject;
		// The static GeneralPopCloseInPushMap reaches the panel through thisObj, so it needs Start
		// to have run.
		thisObj = gameObject;
	}

	/// <summary>
	/// Runs as the completion of the label fade; nulling the fields lets the next show skip killing
	/// tweens that have already finished.
	/// </summary>
	public void SimplePanelActualHide() {
		tweenlabel = null;
		tweenBG = null;
		simplePanel.SetActive(false);
	}

	public void SDKDifferentCountShow() {
		transform.Find("DiffAcount_N").GetChild(0).gameObject.SetActive(true);
	}

	public void DiffAccount_Login() {
		transform.Find("DiffAcount_N").GetChild(0).gameObject.SetActive(false);
	}

	public void DiffAccount_Local() {
		transform.Find("DiffAcount_N").GetChild(0).gameObject.SetActive(false);
	}

	public static GameObject thisObj;
	public static ConmonPop _Instance;

	public void ControlPopController() {
		if (!transform.GetChild(0).gameObject.activeSelf) {
			transform.GetChild(0).gameObject.SetActive(true);
		} 
		else {
			transform.GetChild(0).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Example: with queue [A, B], one call leaves [B] and writes B into the label; a second call
	/// empties the queue and hides the panel. On an empty queue it only hides.
	/// </summary>
	public void GeneralPopClose() {
		if (messages.Count > 0) {
			messages.RemoveFirst();
		}
		if (messages.Count == 0) {
			transform.GetChild(0).gameObject.SetActive(false);
		}
		else {
			transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<UILabel>().text = messages.First.Value;
		}
	}
	
	public static void GeneralPopCloseInPushMap() {
		messages.Clear();
		thisObj.transform.GetChild(0).gameObject.SetActive(false);
	}

	public delegate void EnSureClicle();

	public EnSureClicle ensureClicle;

	/// <summary>
	/// Only one callback is stored, so a second call before a click replaces the first.
	/// </summary>
	public void GeneralPopHaveEnsure(string tipText, EnSureClicle ensureCallBack) {
		ensureClicle = ensureCallBack;
		transform.GetChild(5).GetChild(0).gameObject.SetActive(true);
		transform.GetChild(5).GetChild(0).GetChild(0).GetComponent<UILabel>().text = tipText;
	}

	public void EnsureClicle() {
		transform.GetChild(5).GetChild(0).gameObject.SetActive(false);
		if (ensureClicle != null) {
			ensureClicle();
		}
	}

	/// <summary>
	/// Hides without invoking and leaves the stored callback in place.
	/// </summary>
	public void CancleClicle() {
		transform.GetChild(5).GetChild(0).gameObject.SetActive(false);
	}

	public void GeneralPopSimple() {
		GeneralPop(null);
	}

	/// <summary>
	/// A null notification or null data falls back to a fixed default text. Only the first queued
	/// message is written to the label here; later ones wait until GeneralPopClose advances the
	/// queue.
	/// </summary>
	public void GeneralPop(Notification notif) {
		string message = (notif != null && notif.data != null) ? notif.data[GENERAL_MESSAGE_KEY].ToString() : "官人别急嘛，还没做完...";
		messages.AddLast(message);
		if (messages.Count == 1) {
			GameObject panel = transform.GetChild(0).gameObject;
			if (notif != null && notif.data != null) {
				panel.transform.GetChild(0).GetComponent<UILabel>().text = notif.data[GENERAL_MESSAGE_KEY].ToString();
			}
			else {
				panel.transform.GetChild(0).GetComponent<UILabel>().text = "官人别急嘛，还没做完...";
			}
			if (!panel.activeSelf) {
				panel.SetActive(true);
			}
			else {
				panel.SetActive(false);
			}
		}
	}

	//这个方法，目前可以支持，在NGUI中的UIPanel中，使用simple提示UI
	public static void passShowSimpleMessage(Component sender, Vector3 position, string simpleMessage, bool isLocal = true) {
		// SimplePanelShow reads back exactly these three keys, so the two methods must stay in
		// step.
		Hashtable hashtable = new Hashtable();
		hashtable.Add(SIMPLE_MESSAGE_KEY, simpleMessage);
		hashtable.Add(SIMPLE_MESSAGE_VECTOR3_KEY, position);
		hashtable.Add(SIMPLE_IS_LOCAL_KEY, isLocal);
		
		NotificationCenter.DefaultCenter.PostNotification(sender, NotificationConstant.UI_SIMPLE_PANEL_SHOW, hashtable);
	}

	public void SimplePanelShow(Notification notif) {
		simplePanel.gameObject.SetActive(true);
		//回弹延时动画
		simplePanel.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().alpha = 1;		
		simplePanel.transform.GetChild(0).GetChild(1).GetComponent<UISprite>().alpha = 1;
		
		//第一步，弄到初始尺寸，准备用来展示
		simplePanel.transform.GetChild(0).GetChild(0).transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		simplePanel.transform.GetChild(0).GetChild(1).transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

		//第二步，设置好显示位置
		Vector3 position = (Vector3) notif.data[SIMPLE_MESSAGE_VECTOR3_KEY];
		// True places the bubble in its parent's local space; false uses world space.
		if ((bool) notif.data[SIMPLE_IS_LOCAL_KEY]) {
			transform.GetChild(1).GetChild(0).transform.localPosition = position;
		}
		else {
			transform.GetChild(1).GetChild(0).transform.position = position;
		}


		//第三步，设置好文字内容，还有其实大小
		simplePanel.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = notif.data[SIMPLE_MESSAGE_KEY].ToString();
		simplePanel.transform.GetChild(0).GetChild(1).GetComponent<UISprite>().width = simplePanel.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().width - 49;
		simplePanel.transform.GetChild(0).GetChild(1).GetComponent<UISprite>().height = simplePanel.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().height + 12;
		UILabel label = simplePanel.transform.GetChild(0).GetChild(0).transform.GetComponent<UILabel>();
		UISprite BG = simplePanel.transform.GetChild(0).GetChild(1).transform.GetComponent<UISprite>();

		//第四步，开始播动画
		if (tweenlabel != null) {
			tweenlabel.Kill();
			tweenBG.Kill();
		}

		// The label grows from 0.4 to 0.5 and the background from 0.8 to 1 over 0.2 s. Both
		// references are overwritten just below, so the fields keep only the fades.
		tweenlabel = label.transform.DOScale(Vector3.one * 0.5F, 0.2F);
		tweenBG = BG.transform.DOScale(Vector3.one, 0.2F);

		// After a 1 s delay both alphas fade to 0 over 0.5 s, so a message stays about 1.5 s, and
		// the label fade's completion hides the panel.
		tweenlabel = DOTween.To(() => label.alpha, x => label.alpha = x, 0, 0.5F).SetDelay(1).
			OnComplete(SimplePanelActualHide);
		
		tweenBG = DOTween.To(() => BG.alpha, x => BG.alpha = x, 0, 0.5F).SetDelay(1).SetDelay(1);
	}

	/// <summary>
	/// A call without data is ignored; otherwise the text goes into child 2's nested label before
	/// the notice is shown.
	/// </summary>
	public void GeneralNoticeShow(Notification notif) {
		if (notif == null || notif.data == null)
			return;
		string message = notif.data[GENERAL_MESSAGE_KEY].ToString();
		transform.GetChild(2).GetChild(1).GetChild(1).GetComponent<UILabel>().text = message;
		transform.GetChild(2).gameObject.SetActive(true);
	}

	public void GeneralNoticeHide() {
		transform.GetChild(2).gameObject.SetActive(false);
	}
}
