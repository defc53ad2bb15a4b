using TMPro;
using UnityEngine;

public class CharLimitChecker : MonoBehaviour
{
    public TMP_InputField MainText;
    public TextMeshProUGUI LimitText;
    int Characters;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        LimitText.text = "" + (MainText.characterLimit - MainText.text.Length);
    }
}
