/*
 * On start, subscribes to the shared move speed and spawns the first coin. Each new touch raises
 * the speed, and each speed change becomes the map scroll's time scale. Every destroyed coin
 * spawns the next one, so coins arrive one at a time.
 */
using UnityEngine;

public class MarioGuaJiMap : MonoBehaviour
{
    [SerializeField]
    private Transform coinParent;
    [SerializeField]
    private TweenTextureUV Map;


    // Update is called once per frame
    void Update()
    {
        bool isTouch = false;
        if (Input.touchCount > 0)
        {
            // Only touch 0 entering Began counts, so holding a finger raises the speed once.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                isTouch = true;
            }
        }


        if (isTouch)
        {
            MarioDataManager.ShareSingleTon.SpeedUp();
        }
    }

    private void Start()
    {
        MarioDataManager.ShareSingleTon.RegisterMoveSpeedEvent(OnChangeSpeed);
        CreateCoin();
    }

    private void CreateCoin()
    {
        MarioGuaJiCoinData coinData = new MarioGuaJiCoinData();
        coinData.IsDouble = false;
        coinData.BaseCount = 100;

        // Passing CreateCoin as the destroy callback spawns the next coin whenever this one is
        // destroyed.
        MarioGuaJiCoin.CreateCoin(coinParent, coinData, 1.5f, CreateCoin);
    }

    private void OnChangeSpeed(float speed)
    {
        Map.timeScale = speed;
    }

    private void OnDestroy()
    {
        MarioDataManager.ShareSingleTon.UnregisterMoveSpeedEvent(OnChangeSpeed);
    }
}
