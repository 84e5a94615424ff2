/*
 * On each enable, deactivates every target in a weighted pool and activates the one whose weight
 * range the random draw falls into. Awake builds the target-to-weight dictionary and the weight
 * total once, so edits to the serialized list after that are not seen until a new Awake.
 * RandomShowGameObject subtracts each weight from the draw in turn and shows the target that
 * brings it to zero or below.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomSuijiGameObject : MonoBehaviour
{
    [System.Serializable]
    public class RandomObj
    {
        public GameObject Target;
        public int Probability;
    }

    [SerializeField]
    private List<RandomObj> randomPool;

    private Dictionary<GameObject,int> probabilityPool;

    private int totalProbability;
    private void Awake()
    {
        BuildProbabilityPool();
    }
    private void OnEnable()
    {
        RandomShowGameObject();
    }

    void BuildProbabilityPool()
    {
        probabilityPool = new Dictionary<GameObject, int>();
        totalProbability = 0;
        for (var index = 0; index < randomPool.Count; index++)
        {
            var randomObj = randomPool[index];
            // A duplicate target keeps only its first weight; later entries are skipped and their
            // weights are not added to the total.
            if (probabilityPool.TryAdd(randomObj.Target, randomObj.Probability))
            {
                totalProbability += randomObj.Probability;
            }
        }
    }

    void RandomShowGameObject()
    {
        var randomIndex = RandomEx.ForLoopNext(totalProbability);
        var randomFlag = false;
        foreach (var item in probabilityPool)
        {
            item.Key.SetActive(false);
            if (!randomFlag)
            {
                // Example: weights A=2 and B=3 with a draw of 3: A leaves 1 and B brings it to -2,
                // so B is shown, and any later targets are still deactivated.
                randomIndex -= item.Value;
                if (randomIndex <= 0)
                {
                    item.Key.SetActive(true);
                    randomFlag = true;
                }
            }
        }
    }
}
