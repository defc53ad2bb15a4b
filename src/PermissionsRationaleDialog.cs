/*
 * Shown by MicrophoneTest while storage access is refused: says why the app reads storage, and its
 * button asks for that access again and closes the dialog.
 */
using UnityEngine;
using UnityEngine.Android;

public class PermissionsRationaleDialog : MonoBehaviour
{
    void OnGUI()
    {
        GUI.Label(new Rect(40, 200, 1000, 200), "The app reads storage to open the lead reports it exports.");
        if (GUI.Button(new Rect(40, 420, 1000, 160), "Allow storage access"))
        {
            Permission.RequestUserPermission(Permission.ExternalStorageRead);
            Destroy(this);
        }
    }
}
