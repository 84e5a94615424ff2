/*
 * Keeps the object level with the player and fades out its second child. Update advances it along
 * Z at the road follower's speed while the player has control. StartMove shows the child opaque,
 * and EndMove tweens colorAlpha from 255 to 0 over tweenColorTime, then hides the child and the
 * fever speed lines.
 */
using DG.Tweening;

using UnityEngine;

public class FeverFudaoMiddle : MonoBehaviour
{
    public float colorAlpha;
    public float tweenColorTime = 2f;
    private Material material;
    void Start()
    {
        material = transform.GetChild(1).GetComponent<MeshRenderer>().materials[0];
    }

    void Update()
    {
        if (Player.sharedPlayer().isControl)
        {
            transform.position += new Vector3(0, 0, Player.sharedPlayer().basicMovement.roadFollower.speed * Player.dt);
        }
    }

    public void EndMove()
    {
        colorAlpha = 255;
        DOTween.To(() => colorAlpha, x => colorAlpha = x, 0, tweenColorTime).OnUpdate(new TweenCallback(TweenUpdate)).OnComplete(new TweenCallback(TweenComplete));

    }

    private void TweenUpdate()
    {
        // Dividing by 255 maps colorAlpha to 0..1, so 127.5 gives alpha 0.5.
        material.SetColor("Main Color", new Color(1, 1, 1, colorAlpha / 255));
    }

    private void TweenComplete()
    {
        transform.GetChild(1).gameObject.SetActive(false);
        Player.sharedPlayer().particleActiveManager.HideFverSpeedLine();
    }

    public void StartMove()
    {
        // Fetched again so StartMove works even if it is called before Start.
        material = transform.GetChild(1).GetComponent<MeshRenderer>().materials[0];
        transform.GetChild(1).gameObject.SetActive(true);
        material.SetColor("Main Color", new Color(1, 1, 1, 1));
    }
}
