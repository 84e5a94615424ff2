using UnityEngine;

public class FixPositonToParentOrTarget : MonoBehaviour {
	/// <summary>
	/// The targent.物体可以通过外面设置父物体的位置或者目标的位置
	/// </summary>
	public GameObject targent;
    //是否修正过了不重复修改因为此脚本貌似有点影响游戏速度
    bool isFix = false;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (isFix == false)
        {
            if (targent != null)
            {
                this.transform.position = targent.transform.position;
            }
            else
            {
                this.transform.position = this.transform.parent.position;
            }
            isFix = true;
        }

        

    }
}
