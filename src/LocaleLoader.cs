using UnityEngine;
using System.Collections;

public class LocaleLoader : MonoBehaviour {

    public enum LocaleLanguage {
        None,
        English,
        Spanish
    }
    /// <summary>
    /// The current language loaded for localisation
    /// </summary>
    public static LocaleLanguage currentLocaleLanguage;
    /// <summary>
    /// Stores the complete locale structure for all languages
    /// </summary>
    private static Hashtable localeData;
    /// <summary>
    /// The string locale information for the current language
    /// </summary>
    private static Hashtable currentLocaleLanguageData;

    static Hashtable currentLocaleLanguageOrdinalEndings;

    static Hashtable currentLocalLanguajeRun;




    public static LocaleLoader instance;
    static bool initialised;
    /// <summary>
    /// The string representation of the locale language as it is represented in the locale file
    /// </summary>
    public SystemLanguage systemLanguages;
    private string ActualLanguage;


    /// <summary>
    /// The first loader becomes the persistent one and later copies destroy themselves. It tries
    /// the device language name first and falls back to English when that key is absent.
    /// </summary>
    public void Awake() {
        if (!initialised) {
            instance = this;
            Initialize();
            SwitchLanguage(Application.systemLanguage.ToString());
            if (currentLocaleLanguageData == null || currentLocaleLanguageOrdinalEndings == null) {
                SwitchLanguage(LocaleLanguage.English);
            }
            DontDestroyOnLoad(this.gameObject);
        }
        else {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Initialises the locale system by loading in the localisation file and decoding it so that it is read for translation
    /// </summary>
    public static void Initialize() {
        if (!initialised) {
            // instance is set by search, so SwitchLanguage has an instance to read even when this
            // is called before Awake.
            LocaleLoader.instance = GameObject.FindObjectOfType<LocaleLoader>();

            // Load the locale file
            TextAsset localeText = Resources.Load<TextAsset>("locale");
            bool success = false;
            localeData = (Hashtable)JSON.JsonDecode(localeText.text, ref success);
            // After a failed decode, initialised stays false. The next loader to wake retries, and
            // until then lookups return their keys unchanged.
            if (!success) {
                Log.W("Localisation file not decoded correctly!");
                return;
            }

            initialised = true;
        }
    }

    /// <summary>
    /// Switch the locale language and delete all of the old language localisation cache
    /// </summary>
    /// <param name="language"></param>
    public static void SwitchLanguage(LocaleLanguage language) {
        SwitchLanguage(language.ToString());
    }

    public static void SwitchLanguage(string language) {

        // A name that is already loaded is skipped, and an unknown name keeps the previous
        // language. Each language object must hold "ordinal" and "runs" tables.
        if (language != LocaleLoader.instance.ActualLanguage) {
            if (localeData != null && localeData.ContainsKey(language)) {
                currentLocaleLanguageData = (Hashtable)localeData[language];
                currentLocaleLanguageOrdinalEndings = (Hashtable)currentLocaleLanguageData["ordinal"];
                currentLocalLanguajeRun = (Hashtable)currentLocaleLanguageData["runs"];
                instance.ActualLanguage = language;




            }
        }
    }

    /// <summary>
    /// Gets the localised text.
    /// If the language is not properly set to anything, then it will return the original input
    /// string.  This means that the localisation can fall back to displaying English.
    /// </summary>
    /// <returns>The localised version of the text</returns>
    /// <param name="localeString">The locale string in period delimited form e.g. common.confirm.message</param>
    public static string GetString(string localeString) {
        // Until some language has loaded, callers get the key back as it was passed in.
        if (instance == null || instance.ActualLanguage == null) {
            return localeString;
        }

        string[] stringTree = localeString.Split('.');





        Hashtable localeBranch = currentLocaleLanguageData;







        // Every segment except the last is read as a nested table. The segment "gamemode" is
        // swapped for the current mode name, so "gamemode.title" reads "title" from the table
        // named after that mode.
        for (int i = 0; i < stringTree.Length - 1; i++) {

            // A missing segment ends the walk, and the null check below then returns the key.
            if (localeBranch == null) {
                break;
            }

            switch (stringTree[i]) {
                case "gamemode":
                    localeBranch = (Hashtable)localeBranch[GameMaster.GameModeName];
                    break;

                default:
                    localeBranch = (Hashtable)localeBranch[stringTree[i]];
                    break;
            }


        }

        if (localeBranch==null) {
            Log.D("String code not found in localization file: " + localeString);
            return localeString;
        }
        try {
            if (stringTree != null) {
                if (stringTree[stringTree.Length - 1] != null) {


                    // A missing final key makes ToString throw NullReferenceException. That is
                    // caught below, and the key is returned.
                    string comprobacion = localeBranch[stringTree[stringTree.Length - 1]].ToString();
                    string comparar = "System.Collections.Hashtable";
                    // A table at the final key holds alternatives, and one is picked uniformly at
                    // random. An empty table picks nothing and falls through to return the key.
                    if (comprobacion.Equals(comparar))
                    {
                        Hashtable listCode = (Hashtable)localeBranch[stringTree[stringTree.Length - 1]];

                        int rand = UnityEngine.Random.Range(0, listCode.Keys.Count);

                        foreach (string key in listCode.Keys)
                        {
                            if (rand == 0)
                            {
                                return listCode[key].ToString();
                            }
                            rand--;
                            Log.D(key);
                        }
                    }
                    else
                    {
                        return localeBranch[stringTree[stringTree.Length - 1]].ToString();
                    }


                } else {
        Log.D ("stringTree error: " + stringTree);
                    return localeString;
                }




            } else {
                Log.D("String code not found OR could not splitted: " + localeString);


            }


        }catch(System.NullReferenceException e)
        {
            Log.D(e.ToString());
            Log.D(localeString);
        }
        return localeString;
    }

    /// <summary>
    /// The round number is used as text, so round 2 reads the ordinal entry "2". A missing entry
    /// throws.
    /// </summary>
    public static string RoundName(int round) {
        return currentLocaleLanguageOrdinalEndings[round.ToString()].ToString();
    }


    /// <summary>
    /// The run key is used as given, and a missing entry throws NullReferenceException.
    /// </summary>
    public static string RunName(string round) {
        return currentLocalLanguajeRun[round].ToString();
    }

    /// <summary>
    /// A tens digit of 1 forces the default ending. So 11, 12, 13 and 112 take "default", while 21,
    /// 22 and 23 take "1", "2" and "3".
    /// </summary>
    public static string NumberToOrdinal(int number) {
        string result = number.ToString();
        switch (number % 100 / 10 == 1 ? '0' : result[result.Length - 1]) {
            case '1':
                result += currentLocaleLanguageOrdinalEndings["1"].ToString();
                break;
            case '2':
                result += currentLocaleLanguageOrdinalEndings["2"].ToString();
                break;
            case '3':
                result += currentLocaleLanguageOrdinalEndings["3"].ToString();
                break;
            default:
                result += currentLocaleLanguageOrdinalEndings["default"].ToString();
                break;

        }
        return result;


    }

    public string getActualLanguage()
    {
        return ActualLanguage;
    }


}
