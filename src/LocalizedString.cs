/*
 * Fills a UI Text from LocalizedStringCollection.Translations, keyed by StringID and a language
 * shared by every instance. Awake switches that language to Spanish when the system language is
 * Spanish, and Start or a later RefreshText call applies it. A missing id or language leaves the
 * text as it was.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LocalizedString : MonoBehaviour {

    private Text mText;

	public LocalizedStringCollection.eStringID StringID;
    public static LocalizedStringCollection.eLanguage CurLanguage = LocalizedStringCollection.eLanguage.English;

    void Awake()
    {
        // Because CurLanguage is static, a non-English value set elsewhere is not overridden by
        // later Awakes.
        if (CurLanguage == LocalizedStringCollection.eLanguage.English)
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Spanish:
                    CurLanguage = LocalizedStringCollection.eLanguage.Spanish;
                    break;
                default:
                    CurLanguage = LocalizedStringCollection.eLanguage.English;
                    break;
            }
        }
        mText = GetComponent<Text>();
    }

	// Use this for initialization
	void Start () {
        RefreshText();
        
	}
	
    public void RefreshText()
    {
	    if (mText != null && LocalizedStringCollection.Translations.ContainsKey(StringID))
	    {
		    Dictionary<LocalizedStringCollection.eLanguage, string> translation = LocalizedStringCollection.Translations[StringID];
		    // Without a translation for the current language the Text keeps whatever it already
		    // shows.
		    if (translation.ContainsKey(CurLanguage))
		    {
			    mText.text = translation[CurLanguage];
		    }
	    }
    }
}
