/*
 * Fills the share texture with a full-screen capture taken once the current frame has finished
 * rendering.
 */
using System.Collections;
using UnityEngine;

public class JieTuShareWindowUIViewModel : ShareWindowUIViewModel
{
    protected override IEnumerator ReadShareTexture()
    {
        yield return new WaitForEndOfFrame();
        mShareTexture2D = ScreenCapture.CaptureScreenshotAsTexture();
    }
}
