/*
 * Lays out a vertical list of prefab copies as ContentAdder does, but with 190 spacing, and hides
 * a loading indicator when done. Clearing the list is left to GetTest.
 */
using System.Collections.Generic;
using UnityEngine;

public class ContentShower : MonoBehaviour
{
    public GameObject ContentSet;
    public int Size;
    public float PreviousY;

    public List<GameObject> InstantiatedObjects;

    public int Multiplyer;
    public GameObject Loading;
   
    public void ContentShowerUsers()
    {
        // Positions below are set by index from 0, so the list should be empty first, as GetTest
        // makes sure before calling.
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
                // The first item sits at -120 and the rest 190 apart, so 4 items land at -120,
                // -310, -500 and -690.
                PreviousY -= 120;
            }

            else
            {
                PreviousY -= 190f;
            }
            InstantiatedObjects[i].transform.localPosition = new Vector3(InstantiatedObjects[i].transform.localPosition.x, PreviousY, InstantiatedObjects[i].transform.localPosition.z);
        }
        // Past six items the height grows 250 per item beyond five, and GetTest subtracts the same
        // amount before rebuilding.
        if (InstantiatedObjects.Count > 6)
        {
            Multiplyer = InstantiatedObjects.Count - 5;
            GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, GetComponent<RectTransform>().sizeDelta.y + (250 * Multiplyer));
        }
        // Hidden here because the rows now exist.
        Loading.SetActive(false);
    }

    private void Update()
    {
    }
}
