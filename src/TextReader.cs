/*
 * Shows one entry of the Language component's Texts table in the language saved under "Language",
 * on either a UI Text or a TextMesh. Awake finds that component by tag and fills the text.
 * OnEnable fills it again each time the object is activated, and ChangeLang does so after
 * LanguageManager switches language. Index 0 uses EnFont and 1 to 7 use OtherFont.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class TextReader : MonoBehaviour {

    [SerializeField] private int textCode;
    [SerializeField] private bool isUI;
    [SerializeField] private Text myText;
    [SerializeField] private TextMesh myMesh;

    [SerializeField] private Font EnFont;
    [SerializeField] private Font OtherFont;

    private Language lang;

    void Awake()
    {

        // Unity runs Awake before the first OnEnable, so lang is set before OnEnable reads it.
        lang = GameObject.FindWithTag("Language").GetComponent<Language>();

        // A saved language outside 0 to 7 matches no branch, and the text keeps whatever it showed
        // before.
        if (PlayerPrefs.GetInt("Language") == 0)
        {
            // textCode counts from 1: code 1 reads Texts[0], and a code of 0 would be out of
            // range.
            ShowText(lang.Texts[textCode - 1].english, EnFont);
        }

        if (PlayerPrefs.GetInt("Language") == 1)
        {
            ShowText(lang.Texts[textCode - 1].spanish, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 2)
        {
            ShowText(lang.Texts[textCode - 1].portuguese, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 3)
        {
            ShowText(lang.Texts[textCode - 1].germany, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 4)
        {
            ShowText(lang.Texts[textCode - 1].french, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 5)
        {
            ShowText(lang.Texts[textCode - 1].korean, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 6)
        {
            ShowText(lang.Texts[textCode - 1].vietnamese, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 7)
        {
            // Persian text goes through ArabicFixer.Fix before display, unlike the other
            // languages.
            ShowText(ArabicFixer.Fix(lang.Texts[textCode - 1].Persian, true, true), OtherFont);
        }

    }

    void OnEnable()
    {

        // This repeats the choice made in Awake each time the object becomes active, so a language
        // changed while it was hidden is shown.
        if (PlayerPrefs.GetInt("Language") == 0)
        {
            ShowText(lang.Texts[textCode - 1].english, EnFont);
        }

        if (PlayerPrefs.GetInt("Language") == 1)
        {
            ShowText(lang.Texts[textCode - 1].spanish, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 2)
        {
            ShowText(lang.Texts[textCode - 1].portuguese, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 3)
        {
            ShowText(lang.Texts[textCode - 1].germany, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 4)
        {
            ShowText(lang.Texts[textCode - 1].french, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 5)
        {
            ShowText(lang.Texts[textCode - 1].korean, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 6)
        {
            ShowText(lang.Texts[textCode - 1].vietnamese, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 7)
        {
            ShowText(ArabicFixer.Fix(lang.Texts[textCode - 1].Persian, true, true), OtherFont);
        }

    }

    public void ChangeLang()
    {

        // LanguageManager calls this for every tagged text after the saved language changes.
        if (PlayerPrefs.GetInt("Language") == 0)
        {
            ShowText(lang.Texts[textCode - 1].english, EnFont);
        }

        if (PlayerPrefs.GetInt("Language") == 1)
        {
            ShowText(lang.Texts[textCode - 1].spanish, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 2)
        {
            ShowText(lang.Texts[textCode - 1].portuguese, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 3)
        {
            ShowText(lang.Texts[textCode - 1].germany, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 4)
        {
            ShowText(lang.Texts[textCode - 1].french, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 5)
        {
            ShowText(lang.Texts[textCode - 1].korean, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 6)
        {
            ShowText(lang.Texts[textCode - 1].vietnamese, OtherFont);
        }

        if (PlayerPrefs.GetInt("Language") == 7)
        {
            ShowText(ArabicFixer.Fix(lang.Texts[textCode - 1].Persian, true, true), OtherFont);
        }

    }

    /// <summary>
    /// Puts the text and font on the UI text, or on the mesh where isUI is false.
    /// </summary>
    void ShowText(string text, Font font)
    {
        // Only the target picked by isUI is touched, so the other field may stay unassigned.
        if (isUI)
        {
            myText.text = text;
            myText.font = font;
        }
        else
        {
            myMesh.text = text;
            myMesh.font = font;
        }
    }

}
