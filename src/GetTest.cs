/*
 * Fetches the user list from a REST endpoint and shows one row per entry in a ContentShower.
 * GetList resets the shower's layout and flags a clear; Update then destroys the old rows over
 * frames. Once no rows remain, CreateObjects sends the request and fills the new rows. LeadCreater
 * reads a chosen entry from splitString by index.
 */
using Proyecto26;
using UnityEngine;


public class GetTest : MonoBehaviour
{
    public string ListOfUsers;
    public string[] splitString;
    public GameObject Loading;
    public GameObject ScrollerObject;
    public ContentShower ContentShower;
    /// <summary>
    /// Set to 1 while a clear-then-reload is pending.
    /// </summary>
    int UpdatePusher;

    public void GetList()
    {
        ContentShower.Size = 0;
        ContentShower.PreviousY = 0;
        // Removes the extra height ContentShower added, so the rebuild starts from the base size.
        ContentShower.GetComponent<RectTransform>().sizeDelta = new Vector2(ContentShower.GetComponent<RectTransform>().sizeDelta.x, ContentShower.GetComponent<RectTransform>().sizeDelta.y - (250 * ContentShower.Multiplyer));
        ContentShower.Multiplyer = 0;
        UpdatePusher = 1;
    }

    private void Update()
    {
        if (UpdatePusher == 1)
        {
            // CreateObjects runs only once the list is empty, so new rows are not mixed with old
            // ones.
            if (ContentShower.InstantiatedObjects.Count == 0)
            {
                UpdatePusher = 0;
                CreateObjects();
            }
            // Same removal pattern as in ContentAdder, so a long list takes several frames to
            // clear.
            for (int i = 0; i < ContentShower.InstantiatedObjects.Count; i++)
            {
                GameObject TempObject = ContentShower.InstantiatedObjects[i];
                ContentShower.InstantiatedObjects.Remove(ContentShower.InstantiatedObjects[i]);
                Destroy(TempObject);
            }
        }
    }

    void CreateObjects()
    {
   
        Loading.SetActive(true);
        ScrollerObject.SetActive(true);
        RestClient.Get("https://leads-db.example/UserList/List/.json").Then(
            response =>
            {
                ListOfUsers = response.Text ?? "";


                // Quotes are stripped and "dot" turned into periods before splitting on commas and
                // CRLF breaks. For example, a,b,c gives three entries, while an empty body gives
                // one empty entry and so one blank row.
                ListOfUsers = ListOfUsers.Replace("\"", "");
                ListOfUsers = ListOfUsers.Replace("dot", ".");

                splitString = ListOfUsers.Split(new[] { "\r\n", "," }, System.StringSplitOptions.None);

                // Size must be set before ContentShowerUsers builds that many rows, and the loop
                // then labels row i with entry i.
                ContentShower.Size = splitString.Length;
                ContentShower.ContentShowerUsers();
                
                
                for (int i=0; i < splitString.Length; i++)
                {
                    ContentShower.InstantiatedObjects[i].transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = splitString[i];
                }
                

            }
            ).Catch(error =>
            {
                // On failure the spinner is hidden and no rows are added.
                Loading.SetActive(false);
                print(error);
            });
    }
}
