/*
 * Restarts the inherited typewriter effect on a serialized UILabel with new text by switching the
 * component off and back on around the text change.
 */
using UnityEngine;


public class TypewriterUiLabel : TypewriterEffect
{
    [SerializeField]
    private UILabel uiLabel;

    //uiLabel的控制
    public void SetLabGuideTips(string tips)
    {
        if (uiLabel != null)
        {
            //先设置当前组件未不可用，清除打字机内部在awake中保存的值
            this.enabled = false;
            //设置text
            uiLabel.text = tips;
            //启用字体的打印,重新获取内部text
            this.enabled = true;
        }
        else
        {
            Debug.LogError("uiLabel为空，检查节点挂载");
        }
    }

}
