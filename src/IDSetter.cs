using TMPro;
using UnityEngine;

public class IDSetter : MonoBehaviour
{
    public TextMeshProUGUI IdText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        IdText.text = PlayerPrefs.GetString("UserID");
        IdText.text = IdText.text.Replace("dot", ".");
    }
}
