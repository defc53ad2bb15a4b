/*
 * Builds a vertical list of Size copies of a prefab under this object, stacks them downward and
 * grows the container's height to fit. RemoveAllContent reverses the height change and flags the
 * list for clearing, which Update then carries out over frames. Once the list named "Filtered
 * Recived Content" is empty, Update tells SeeAndEditLead through CheckerTillClean.
 */
using System.Collections.Generic;
using UnityEngine;

public class ContentAdder : MonoBehaviour
{
    public GameObject ContentSet;
    public int Size;
    /// <summary>
    /// The running y offset of the last placed item. It keeps falling across calls until
    /// RemoveAllContent resets it to 0.
    /// </summary>
    public float PreviousY;

    /// <summary>
    /// AddContent places items by index from 0 to Size-1, so any items already in the list take
    /// those slots before the new ones.
    /// </summary>
    public List<GameObject> InstantiatedObjects;

    /// <summary>
    /// The number of rows beyond five that the height was grown for, kept so RemoveAllContent can
    /// shrink by the same amount.
    /// </summary>
    public int Multiplyer;
    /// <summary>
    /// Set to 1 to request clearing; Update sets it back to 0 once the list is empty.
    /// </summary>
    int UpdatePusher;
   

    public void AddContent()
    {
        for (int i = 0; i < Size; i++)
        {
            GameObject InstantiatedObject = Instantiate(ContentSet, transform);
            InstantiatedObject.transform.localPosition = new Vector3(InstantiatedObject.transform.localPosition.x, 0, InstantiatedObject.transform.localPosition.z);
            InstantiatedObjects.Add(InstantiatedObject);

        }

        for (int i = 0; i < Size; i++)
        {

            if (i == 0)
            {
                // The first item sits 120 below the top and each later one 300 below the one
                // before, so with Size 3 they land at -120, -420 and -720.
                PreviousY -= 120;
            }

            else
            {
                PreviousY -= 300f;
            }
            InstantiatedObjects[i].transform.localPosition = new Vector3(InstantiatedObjects[i].transform.localPosition.x, PreviousY, InstantiatedObjects[i].transform.localPosition.z);
        }
        // The height grows only past six items, by 250 per item beyond five, so 8 items add 750.
        if (InstantiatedObjects.Count > 6)
        {
            Multiplyer = InstantiatedObjects.Count - 5;
            GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, GetComponent<RectTransform>().sizeDelta.y + (250 * Multiplyer));
        }
    }

    public void RemoveAllContent()
    {
        Size = 0;
        PreviousY = 0;
        // Shrinks by what the last AddContent added. A second call in a row shrinks by nothing,
        // because Multiplyer is then 0.
        GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, GetComponent<RectTransform>().sizeDelta.y - (250 * Multiplyer));
        Multiplyer = 0;
        UpdatePusher = 1;
    }

    private void Update()
    {
        if (UpdatePusher == 1)
        {
            if (InstantiatedObjects.Count == 0)
            {
                if (this.name == "Filtered Recived Content")
                {
                    GameObject.Find("Canvas").GetComponent<SeeAndEditLead>().CheckerTillClean = 1;
                }
                UpdatePusher = 0;

            }
            // Removing at i while i advances passes over the next item. Each frame therefore
            // clears about half the list, and the empty check above succeeds on a later frame.
            for (int i = 0; i < InstantiatedObjects.Count; i++)
            {
                print("Destruction");
                GameObject TempObject = InstantiatedObjects[i];
                InstantiatedObjects.Remove(InstantiatedObjects[i]);
                Destroy(TempObject);
            }
        }
    }
}
