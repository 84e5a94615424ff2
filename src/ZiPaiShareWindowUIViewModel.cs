/*
 * Copies the screen region between two marker transforms into the share texture. The markers'
 * world positions are projected through the Camera on the root controller's first child. The
 * resulting rectangle is clamped into the screen, and the pixels are read into mShareTexture2D
 * once the frame has finished rendering.
 */
using System.Collections;
using UnityEngine;
public class ZiPaiShareWindowUIViewModel : ShareWindowUIViewModel
{
    [SerializeField] private Transform bottomLeft;
    [SerializeField] private Transform topRight;
    protected override IEnumerator ReadShareTexture()
    {
        Vector3 targetPos_bottomLeft = (JinxRootController.GetSelf().transform.GetChild(0)).GetComponent<Camera>().WorldToScreenPoint(bottomLeft.position);
        Vector3 targetPos_topRight = (JinxRootController.GetSelf().transform.GetChild(0)).GetComponent<Camera>().WorldToScreenPoint(topRight.position);
        var StartY = targetPos_bottomLeft.y;
        var StartX = targetPos_bottomLeft.x;

        var width = targetPos_topRight.x - targetPos_bottomLeft.x;
        var height = targetPos_topRight.y - targetPos_bottomLeft.y;
      
        // Clamping example on a 480x800 screen with corners at (-20, 100) and (500, 400): width
        // 520 becomes 480 and StartX becomes 0, so StartX + width is 480 and needs no trim. Height
        // stays 300.
        if (height >= Screen.height)
        {
            height = Screen.height;
        }
        if (width >= Screen.width)
        {
            width = Screen.width;
        }
        if (StartY < 0)
        {
            StartY = 0;
        }

        if (StartX < 0)
        {
            StartX = 0;
        }

        if (StartX + width > Screen.width)
        {
            width = Screen.width - StartX;
        }
        if (StartY + height > Screen.height)
        {
            height = Screen.height - StartY;
        }

        mShareTexture2D = new Texture2D((int)width, (int)height, TextureFormat.RGB24, false);
        // ReadPixels copies from what has been rendered, so the read waits for the end of the
        // frame when drawing is done.
        yield return new WaitForEndOfFrame();
        mShareTexture2D.ReadPixels(new Rect(StartX, StartY, width, height), 0, 0, false);
        // Apply uploads the read pixels so the texture can be used.
        mShareTexture2D.Apply();
    }
}
