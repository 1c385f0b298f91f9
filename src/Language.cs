using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the localized string table. Field order matches the language index used by TextReader: 0
/// english up to 7 Persian.
/// </summary>
public class Language : MonoBehaviour
{

    [System.Serializable]
    public struct lang{

        public string english;
        public string spanish;
        public string portuguese;

        public string germany;
        public string french;
        public string korean;
        public string vietnamese;
        public string Persian;

        public int code;

    };

    public lang[] Texts;

    [SerializeField] private string CountryLookupUrl = "http://freegeoip.net/json/";

    void Awake()
    {
        // Kept across scene loads so TextReader can always find it by the "Language" tag.
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    IEnumerator Start () {

        // The country lookup runs only once; the flag is set even when the request fails, so it is
        // never retried.
        if(PlayerPrefs.GetInt("LanguageSet") == 0)
        {

            WWW myExtIPWWW = new WWW(CountryLookupUrl);
            yield return myExtIPWWW;
            string myExtIP = myExtIPWWW.text;

            PlayerPrefs.SetInt("LanguageSet", 1);

            // Only the country_name field is kept, so a region or city named after a country
            // (New Mexico) is not taken for it.
            int countryAt = myExtIP.IndexOf("\"country_name\"");
            myExtIP = countryAt > -1 ? myExtIP.Substring(countryAt).Split(',')[0] : "";

            // Matches country names anywhere in that field. Checks run in order and a later
            // match overwrites an earlier one; with no match the stored language stays at its
            // default of 0 (english).
            if (myExtIP.IndexOf("Spain") > -1 || myExtIP.IndexOf("Argentina") > -1 || myExtIP.IndexOf("Colombia") > -1 || myExtIP.IndexOf("Mexico") > -1)
            {
                PlayerPrefs.SetInt("Language", 1);
            }

            if (myExtIP.IndexOf("Brazil") > -1 || myExtIP.IndexOf("Portugal") > -1)
            {
                PlayerPrefs.SetInt("Language", 2);
            }

            if (myExtIP.IndexOf("Germany") > -1)
            {
                PlayerPrefs.SetInt("Language", 3);
            }

            if (myExtIP.IndexOf("France") > -1)
            {
                PlayerPrefs.SetInt("Language", 4);
            }

            if (myExtIP.IndexOf("Korea") > -1)
            {
                PlayerPrefs.SetInt("Language", 5);
            }

            if (myExtIP.IndexOf("Vietnam") > -1)
            {
                PlayerPrefs.SetInt("Language", 6);
            }

        }

		
	}

}
