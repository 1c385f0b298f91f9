/*
 * Shows the flag for the saved language and steps through languages, wrapping at both ends, then
 * refreshes every object tagged "Texts".
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageManager : MonoBehaviour {

    [SerializeField] private Image FlagImage;
    [SerializeField] private Sprite[] FlagTextures;

	// Use this for initialization
	void Start () {

        FlagImage.sprite = FlagTextures[PlayerPrefs.GetInt("Language")];
	}
	
	public void LanguageSelect(int type)
    {
        int i = PlayerPrefs.GetInt("Language");

        if(type == 1)
        {
            i++;
        }
        if(type == 2)
        {
            i--;
        }
        // With 8 flags, stepping up from 7 gives 0 and stepping down from 0 gives 7; any other
        // type leaves the index unchanged.
        if(i > FlagTextures.Length - 1)
        {
            i = 0;
        }
        if(i < 0)
        {
            i = FlagTextures.Length - 1;
        }
        PlayerPrefs.SetInt("Language", i);

        FlagImage.sprite = FlagTextures[PlayerPrefs.GetInt("Language")];

        GameObject[] obj = GameObject.FindGameObjectsWithTag("Texts");
        foreach(GameObject myObj in obj)
        {
            // Each object tagged "Texts" must carry a TextReader.
            myObj.GetComponent<TextReader>().ChangeLang();
        }
    }
}
