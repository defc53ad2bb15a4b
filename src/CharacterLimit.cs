using TMPro;
using UnityEngine;

public class CharacterLimit : MonoBehaviour
{
    public TextMeshProUGUI text;
    public int Limit;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        if(text.text.Length > Limit)
        {
            text.text = RemoveExcessCharacters(text.text, Limit) + "...";

        }
    }

    public static string RemoveExcessCharacters(string value, int maxLen)
    {
        if (value.Length <= maxLen)
        {
            return value;
        }

        return value.Substring(0, maxLen);
    }
    
}
