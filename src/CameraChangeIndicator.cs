/*
 * Controls a block that rides under the player on a downhill stretch and is tweened up or down
 * relative to the camera. It starts inactive and follows the player's x and z every frame while
 * active. CameraUpStart and CameraUpEnd drive it by calling tweenUpStart and tweenUpEnd.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 摄像机过下坡的时候，需要抬升的那个砖块
/// </summary>
public class CameraChangeIndicator : MonoBehaviour
{
    public Player playerScript;
    public float cameraUpPosition = Player.HEIGHT_UP;

    public GameObject MainCamera;

    private void Awake()
    {
        // The camera is looked up by object name, so the scene's camera must carry exactly this
        // name.
        MainCamera = GameObject.Find("Main Camera");
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {
        transform.position = new Vector3(playerScript.transform.position.x, transform.position.y, playerScript.transform.position.z);
    }

    // 摄像机太高的逻辑
    public void tweenUpStart()
    {
        playerScript = Player.sharedPlayer();

        Vector3 vector = new Vector3(playerScript.transform.position.x, MainCamera.transform.position.y + Player.HEIGHT_UP, playerScript.transform.position.y);

        // Moves linearly over one second toward the camera's current y plus Player.HEIGHT_UP;
        // tweenUpEnd does the same with HEIGHT_DOWN.
        DOTween.To(() => transform.position, x => transform.position = x, vector, 1).SetEase(Ease.Linear);
    }

    // 摄像机太低的逻辑
    public void tweenUpEnd()
    {
        playerScript = Player.sharedPlayer();

        Vector3 vector = new Vector3(playerScript.transform.position.x, MainCamera.transform.position.y + Player.HEIGHT_DOWN, playerScript.transform.position.y);

        DOTween.To(() => transform.position, x => transform.position = x, vector, 1).SetEase(Ease.Linear);
    }
}
