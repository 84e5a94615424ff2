/*
 * Shows a crosshair object when PlayerNoumenon enters this trigger, at difficulty below 3 or in
 * easy-travel mode, and hides it on exit or through CloseZhunXin. On entry it starts at scale 4
 * and tweens down to 1.7 over 0.1 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class VwFabs4TriggerMonsterZhunxin : MonoBehaviour
{
	[SerializeField]
	private GameObject Zhunxin;

	private Player playerScript => Player.sharedPlayer();

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon" && (playerScript.ingamedatamanager.temporarySavePointDataManager.GetDifficultLevelForMonsterAndLevelShow() < 3 || JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode() == GAMEPLAYMODE.EASYTTRAVEL))
		{
			// Setting scale 4 before the tween makes every entry play the same shrink.
			Zhunxin.transform.localScale = Vector3.one * 4f;
			Zhunxin.SetActive(value: true);
			Zhunxin.transform.DOScale(Vector3.one * 1.7f, 0.1f).SetEase(Ease.Linear);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon")
		{
			Zhunxin.SetActive(value: false);
		}
	}

	public void CloseZhunXin()
	{
		Zhunxin.SetActive(value: false);
	}
}
