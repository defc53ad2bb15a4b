/*
 * Shows in a Text, each frame, whether external-storage read permission is granted, and asks for
 * it once on the first frame without it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Android;

public class RequestPermissionScript : MonoBehaviour
{
    public Text PermissionText;
    int Updater;
    void Update()
    {
        if(Permission.HasUserAuthorizedPermission(Permission.ExternalStorageRead))
        {
            PermissionText.text = "Has Permission";
        }
        else
        {
            PermissionText.text = "Asking... "+Updater;
            Updater++;
            // Updater keeps rising, so the request is made only when it first reaches 1; the
            // counter is also shown in the text.
            if (Updater == 1)
            {
                Permission.RequestUserPermission(Permission.ExternalStorageRead);
            }
        }
    }
}
