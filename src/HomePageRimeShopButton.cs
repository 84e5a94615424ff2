/*
 * Greys out the home-screen shop button while the default character's level is 1 or lower and
 * restores full color above that, checking again on Start and on every enable.
 */
using UnityEngine;
/// <summary>
/// Home界面的金石商店按钮，通过算当前势坐标角色的等级，来判断按钮是否有效
/// </summary>
public class HomePageRimeShopButton : MonoBehaviour {

	private GameObject rimeShopIcon;
	private GameObject rimeShopLabel;
	private GameObject rimeSeparator;

	private void Start () {
		// Parts are found by child index 3, 2 and 1, so the button needs at least four children in
		// this order.
		rimeShopIcon = transform.GetChild (3).gameObject;
		rimeShopLabel = transform.GetChild (2).gameObject;
		rimeSeparator = transform.GetChild (1).gameObject;
		CheckButton ();
	}

	public void CheckButton () {

		// On the first enable, OnEnable runs before Start while these fields are still null, so
		// the check is skipped until Start fills them.
		if (rimeShopIcon) {
			string characterid = JinxServiceFactory.SharedJinxServiceFactory ().GetJinxRoleService ()
				.GetdefaultCharacterId ();
			if (JinxServiceFactory.SharedJinxServiceFactory ().GetJinxRoleService ().GetCharacter (characterid)
				.level <= 1) {
				rimeShopIcon.GetComponent<UISprite> ().color = new Color (107f / 255f, 107f / 255f, 107f / 255f);
				// Locked look: a grey tint of 107/255 and a label alpha of 180/255, about 0.71.
				rimeShopLabel.GetComponent<UILabel> ().alpha = 180f / 255f;
				rimeSeparator.GetComponent<UISprite> ().color = new Color (107f / 255f, 107f / 255f, 107f / 255f);
			} else {
				rimeShopIcon.GetComponent<UISprite> ().color = Color.white;
				rimeShopLabel.GetComponent<UILabel> ().alpha = 1;
				rimeSeparator.GetComponent<UISprite> ().color = new Color32 (136, 103, 255, 255);
			}
		}
	}

	private void OnEnable () {
		CheckButton ();
	}
}
