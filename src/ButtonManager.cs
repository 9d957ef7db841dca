/*
 * Styles a level button against the highest unlocked level in PlayerPrefs (default 1): higher
 * levels are grayed and non-interactable, lower ones turn green, and the unlocked one stays as is.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ButtonManager : MonoBehaviour
{
    public int level;
    // Start is called before the first frame update
    void Start()
    {
        if (level > PlayerPrefs.GetInt("level",1))
        {

            transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().color = Color.gray;


            transform.GetComponent<Button>().interactable = false;
            
            
        }

        if (level < PlayerPrefs.GetInt("level", 1))
        {
            transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().color = Color.green;
        }
    }

}
