using UnityEngine;
using UnityEngine.UI;

public class DaBaoAutoTest : MonoBehaviour
{
    [HideInInspector][SerializeField] public BaoType CurBaoType = BaoType.Google;
}
