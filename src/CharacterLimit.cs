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
            string temp = RemoveExcessCharacters(text.text, Limit);
            temp += "...";
            text.text = temp;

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
