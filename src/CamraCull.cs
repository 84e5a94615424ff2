/*
 * Keeps a camera's full-screen projection but shows only a sub-rectangle of the screen, so content
 * outside it is cut off instead of squeezed in. SetScissorRectForLeftDon turns two world-space
 * corner markers into a normalized rectangle, Set4CameraRect stores it, and SetScissorRect applies
 * it.
 */
using UnityEngine;
using BrireRel;

public class CamraCull : MonoBehaviour
{
    [CustomLabel("裁剪clip的camera", 0)]
    [SerializeField]
    private Camera ContralCamra;

    [SerializeField]
    private Rect scissorRect = new Rect(0f, 0f, 1f, 1f);
    private Rect CurCamraRect = new Rect(0f, 0f, 1f, 1f);

    public void SetScissorRectForLeftDon(Transform leftTop, Transform rightDom)
    {
        ContralCamra.orthographicSize = 1f;
        ContralCamra.rect = new Rect(0f, 0f, 1f, 1f);
        // The viewport is reset to full screen and the projection is reset before the markers are
        // projected, so an earlier scissor cannot distort their screen positions.
        ContralCamra.ResetProjectionMatrix();
        CurCamraRect = ContralCamra.rect;
        Vector3 leftTopScreenPos = ContralCamra.WorldToScreenPoint(leftTop.transform.position);
        Vector3 rightDomScreenPos = ContralCamra.WorldToScreenPoint(rightDom.transform.position);
        // For a 1000x500 screen, with leftTop at (200,400) and rightDom at (600,100), the rect is
        // (0.2, 0.2, 0.4, 0.6).
        Rect rect = new Rect(leftTopScreenPos.x / Screen.width, rightDomScreenPos.y / Screen.height, (rightDomScreenPos.x - leftTopScreenPos.x) / Screen.width, (leftTopScreenPos.y - rightDomScreenPos.y) / Screen.height);
        Set4CameraRect(rect);
    }
    private void SetScissorRect(Camera cam, Rect r)
    {
        // Negative origins are clipped by shrinking the size. If width or height then falls below
        // Epsilon, cam.rect is left unchanged.
        if (r.x < 0)
        {
            r.width += r.x;
            r.x = 0;
        }
        if (r.y < 0)
        {
            r.height += r.y;
            r.y = 0;
        }

        if (r.width >= Mathf.Epsilon && Mathf.Epsilon <= r.height)
        {
            r.width = Mathf.Min(1 - r.x, r.width);
            r.height = Mathf.Min(1 - r.y, r.height);

            cam.rect = new Rect(0, 0, 1, 1);
            cam.ResetProjectionMatrix();
            // The projection is read at full viewport and after a reset, so a previous custom
            // matrix is not compounded.
            Matrix4x4 m1 = cam.projectionMatrix;

            cam.rect = r;

            Matrix4x4 m2 = Matrix4x4.TRS(
                new Vector3(1.0F / r.width - 1.0F, 1.0F / r.height - 1.0F, 0.0F),
                Quaternion.identity,
                new Vector3(1.0F / r.width, 1.0F / r.height, 1.0F)
            );

            Matrix4x4 m3 = Matrix4x4.TRS(
                new Vector3(-r.x * 2.0F / r.width, -r.y * 2.0F / r.height, 0.0F),
                Quaternion.identity,
                Vector3.one
            );

            // For r=(0.25,0,0.5,1), a full-screen x of -0.5 maps to -1, so the image keeps its
            // place and is only cropped.
            cam.projectionMatrix = m3 * m2 * m1;
        }
        CurCamraRect = cam.rect;
    }
    public void Set4CameraRect(Rect newRect)
    {
        scissorRect = newRect;
        SetScissorRect(ContralCamra, scissorRect);
    }

}
