/*
 * Starts hidden. Asking for storage-write permission closes the window whatever the answer.
 */
using UnityEngine;

public class ScreenshotPermissionWindow : WindowManagerBase
{
    private void Awake()
    {
        ShowGobjWindow(false);
    }

    private void ClickAskPermission()
    {
        PermissionUtil.CheckExternalStorageWritePermission(
          (bool granted) =>
          {
              // Runs on both grant and denial; the result is not read.
              CloseWindow();

          }
      );
    }
}
