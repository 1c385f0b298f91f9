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

            WWW countryLookup = new WWW(CountryLookupUrl);
            yield return countryLookup;
            string country = countryLookup.text;

            PlayerPrefs.SetInt("LanguageSet", 1);

            // Only the country_name field is kept, so a region or city named after a country
            // (New Mexico) is not taken for it.
            int countryAt = country.IndexOf("\"country_name\"");
            country = countryAt > -1 ? country.Substring(countryAt).Split(',')[0] : "";

            // Matches country names anywhere in that field. Checks run in order and a later
            // match overwrites an earlier one; with no match the stored language stays at its
            // default of 0 (english).
            if (country.IndexOf("Spain") > -1 || country.IndexOf("Argentina") > -1 || country.IndexOf("Colombia") > -1 || country.IndexOf("Mexico") > -1)
            {
                PlayerPrefs.SetInt("Language", 1);
            }

            if (country.IndexOf("Brazil") > -1 || country.IndexOf("Portugal") > -1)
            {
                PlayerPrefs.SetInt("Language", 2);
            }

            if (country.IndexOf("Germany") > -1)
            {
                PlayerPrefs.SetInt("Language", 3);
            }

            if (country.IndexOf("France") > -1)
            {
                PlayerPrefs.SetInt("Language", 4);
            }

            if (country.IndexOf("Korea") > -1)
            {
                PlayerPrefs.SetInt("Language", 5);
            }

            if (country.IndexOf("Vietnam") > -1)
            {
                PlayerPrefs.SetInt("Language", 6);
            }

        }

		
	}

}
