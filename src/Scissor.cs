using UnityEngine;

public class Scissor : MonoBehaviour
{
    //the number range of scissor rect (x, y, width, height) is 0.0 to 1.0 !!!
    //x is started from left side of the screen to right side
    public Rect scissorRect = new Rect(0,0,1,1);
    //private
    private Rect preRect = new Rect(0,0,1,1);


    public void SetScissorRect (Camera cam, Rect r)
    {

        // Left edge
        if (r.x < 0.0f)
        {
            r.width += r.x;
            r.x = 0.0f;
        }

        // Bottom edge
        if (r.y < 0.0f)
        {
            r.height += r.y;
            r.y = 0.0f;
        }

		if (r.width >= Mathf.Epsilon && Mathf.Epsilon <= r.height) {
			r.width = Mathf.Min (1.0f - r.x, r.width);
			r.height = Mathf.Min (1.0f - r.y, r.height);
            cam.rect = new Rect (0.0f, 0.0f, 1.0f, 1.0f);
            //reset the projection matrix
            cam.ResetProjectionMatrix();
            // This is the main part!!! - the customization of the camera.
            // Save it's projection matrix.
            var mat = cam.projectionMatrix;
            cam.rect = r;
            // Scale and bias x & y to the size and position of the scissor rect.
            var scaleBias1 = Matrix4x4.TRS(
                new Vector3(1.0f / r.width - 1.0f, 1.0f / r.height - 1.0f, 0.0f),
                Quaternion.identity,
                new Vector3(1.0f / r.width, 1.0f / r.height, 1.0f));
            // Scale and bias x & y to full screen, so from the scissor rect, to window rect.
            var scaleBias2 = Matrix4x4.TRS(
                new Vector3(-r.x * 2.0f / r.width, -r.y * 2.0f / r.height, 0.0f),
                Quaternion.identity,
                Vector3.one);

			cam.projectionMatrix = scaleBias2 * scaleBias1 * mat;
        }
    }

    void OnPreCull()
    {
        if (preRect != scissorRect)
        {
            preRect = scissorRect;
            SetScissorRect(this.GetComponent<Camera>(), scissorRect);
        }
    }

    public Scissor Get(GameObject gobj)
    {
        Scissor sc = gobj.GetComponent<Scissor>();

        if (sc == null)
        {
            sc = gobj.AddComponent<Scissor>();
        }

        return sc;
    }


    //设置摄像机的四分屏
    Camera curCamera;
    public void Set4CameraRect(string cameraName, Rect newRect)
    {
        GameObject cameraObj = null;

        if (curCamera == null || curCamera.name != cameraName)
        {
            cameraObj = GameObject.Find(cameraName);

            if (cameraObj == null)
            {
                return;
            }

            curCamera = cameraObj.GetComponent<Camera>();
        }
        curCamera.orthographicSize = 1;
        Scissor scissor = Get(curCamera.gameObject);
        
        scissor.scissorRect = newRect;
    }
}
