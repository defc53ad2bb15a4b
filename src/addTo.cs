/*
 * Copies this item's ID text into the object named "To ID", then hides the object named "File
 * Pagination Add".
 */
using UnityEngine;
using TMPro;

public class addTo : MonoBehaviour
{
    public TextMeshProUGUI thisID;

    public void SaveTo()
    {
        GameObject.Find("To ID").GetComponent<TextMeshProUGUI>().text = thisID.text;
        GameObject.Find("File Pagination Add").SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
