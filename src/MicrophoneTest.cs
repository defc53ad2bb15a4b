/*
 * Requests external-storage read permission at start and, while it is not granted, attaches a
 * PermissionsRationaleDialog to an empty GameObject made for it, destroying that object once
 * permission is granted.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Android;

public class MicrophoneTest : MonoBehaviour
{
    GameObject dialog = null;

    void Start()
    {
        if (!Permission.HasUserAuthorizedPermission(Permission.ExternalStorageRead))
        {
            Permission.RequestUserPermission(Permission.ExternalStorageRead);
            dialog = new GameObject();
        }
    }

    void OnGUI()
    {
        if (!Permission.HasUserAuthorizedPermission(Permission.ExternalStorageRead))
        {
            // The component check keeps a new dialog component from being added on every GUI
            // event.
            if (dialog.GetComponent<PermissionsRationaleDialog>() == null)
            {
                dialog.AddComponent<PermissionsRationaleDialog>();
            }
            return;
        }
        else if (dialog != null)
        {
            Destroy(dialog);
        }
    }
}
