using System.Collections.Generic;
using UnityEngine;
using Localization;

/// <summary>
/// Loads the languages from Resources/Languages (the first row names the languages, then one row a
/// key) and hands every registered Observer the text of its key in the current language.
/// </summary>
public class LanguageHandler : MonoBehaviour
{
    public static List<Observer> observers = new List<Observer>();
    /// <summary>
    /// True until the language data is loaded. Observers enabled meanwhile get their text once it is.
    /// </summary>
    public static bool isSceneLoading = true;
    public static int currentLanguageIndex;
    public static LanguageHandler Instance;

    public List<Language> languages = new List<Language>();

    void Awake()
    {
        Instance = this;
        string[] rows = Resources.Load<TextAsset>("Languages").text.Split('\n');
        string[] names = rows[0].Trim().Split(',');
        for (int i = 1; i < names.Length; i++)
        {
            languages.Add(new Language(names[i]));
        }
        for (int r = 1; r < rows.Length; r++)
        {
            string[] cells = rows[r].Trim().Split(',');
            // Blank rows have no cell for each language.
            if (cells.Length < names.Length)
            {
                continue;
            }
            for (int i = 1; i < names.Length; i++)
            {
                languages[i - 1].SetKeyValue(cells[0], cells[i]);
            }
        }
        isSceneLoading = false;
        NotifyObservers();
    }

    public static string GetCurrentLanguageText(string key)
    {
        return Instance.languages[currentLanguageIndex].ValueOfKey(key);
    }

    /// <summary>
    /// Finds the language by its name as Language stores it. A name that matches no language changes
    /// nothing.
    /// </summary>
    public void SetLanguageIndex(string languageName)
    {
        int index = languages.FindIndex(language => language.name == languageName.ToUpper().Trim());
        if (index < 0)
        {
            return;
        }
        currentLanguageIndex = index;
        NotifyObservers();
    }

    void NotifyObservers()
    {
        foreach (Observer observer in observers.ToArray())
        {
            observer.OnLanguageChanged(GetCurrentLanguageText(observer.key));
        }
    }
}
