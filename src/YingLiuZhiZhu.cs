/*
 * Each LateUpdate points this object's forward axis at the transform given to SetCanZao, after
 * that frame's Update calls have moved it.
 */
using UnityEngine;

/// <summary>
/// 追光灯（与 GobjZuiGuang 一起出现，成对使用）：设置了参照物时每帧转向参照物，参照物为空时停在原处
/// </summary>
public class YingLiuZhiZhu : MonoBehaviour
{
    private Transform mCanZao;

    public void SetCanZao(Transform canZao)
    {
        mCanZao = canZao;
    }

    private void LateUpdate()
    {
        if (mCanZao != null)
        {
            transform.LookAt(mCanZao);
        }
    }
}
