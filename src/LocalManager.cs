/*
 * Loads UI translations from an XML resource and applies them to the listed Text components. The
 * language comes from the saved "lang" value or, failing that, the system language. Each child
 * element of the XML root gives one key (its element name) plus Ru and En attributes, stored at
 * the same index in three parallel lists inside Words. A Text is translated by looking up its
 * GameObject name. Awake picks the language, Start builds Words and translates, and later language
 * changes are saved and reapplied.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class LocalManager : MonoBehaviour
{
    /// <summary>
    /// key is 0 and holds element names rather than a language; ru is 1 and en is 2, which is why
    /// flag lookups subtract 1.
    /// </summary>
    public enum LangType { key,ru,en, };


    /// <summary>
    /// Created in Start, so GetWord, Translation and language switches need Start to have run.
    /// </summary>
    public Dictionary<LangType, List<string>> Words;
    public Sprite[] LanguageSprite;

    public LangType language = LangType.ru;
    public string path = "Assets/Resources/";
    public string file_name = "Localization";

    public Text[] translate_text;

    public static LocalManager Instance
    {
        get;
        private set;
    }

    private void Awake()
    {
        Instance = this;
        SetSystemLanguage();
    }

    void Start()
    {
        Words = new Dictionary<LangType, List<string>>();
        var en = System.Enum.GetValues(typeof(LangType));
        foreach (var lang in en)
        {
            Words[((LangType)lang)] = new List<string>();
        }
        LoadWords();
        Translation();
    }

    void Update()
    {   
        if (Input.GetKeyDown(KeyCode.T))
        {
            NextLanguage();
         }
    }

    void SetSystemLanguage()
    {
        if (PlayerPrefs.HasKey("lang"))
        {
            // NextLanguage only produces 1 or 2, so values saved through SetLanguage stay in that
            // range.
            language = (LangType)PlayerPrefs.GetInt("lang");
        }
        else
        {
            if (Application.systemLanguage == SystemLanguage.Russian) language = LangType.ru;
            else language = LangType.en;
        }
    }

    void SetLanguage(LangType lang)
    {
        language = lang;
        PlayerPrefs.SetInt("lang", (int)lang);
        Translation();
    }



    //System XML Start
    public void CreateFileTranslation()
    {
        // Writes an empty template with one element per listed Text, named after it, and refuses
        // to overwrite an existing file. LoadWords reads the same name through Resources.Load,
        // which takes it without the .xml extension.
        string full_path = path + file_name + ".xml";
        if (File.Exists(full_path))
        {
            Debug.LogError("Файл Уже Создан");
            return;
        }
        XmlDocument xmlDocument = new XmlDocument();   // Создаём DOM-документ
        XmlNode root = xmlDocument.CreateElement("Words"); // Создаём корневой узел
        xmlDocument.AppendChild(root); // Добавляем его в документ

        foreach (Text t in translate_text)
        {
            XmlElement new_key = xmlDocument.CreateElement(t.name);
            XmlAttribute attr_ru = xmlDocument.CreateAttribute("Ru");
            attr_ru.Value = string.Empty;
            XmlAttribute attr_en = xmlDocument.CreateAttribute("En");
            attr_en.Value = string.Empty;
            new_key.SetAttributeNode(attr_ru);
            new_key.SetAttributeNode(attr_en);
            root.AppendChild(new_key);
        }

        XmlTextWriter textWriter = new XmlTextWriter(full_path, System.Text.Encoding.UTF8);
        textWriter.Formatting = Formatting.Indented;
        xmlDocument.Save(textWriter);
        textWriter.Close();
    }

    public void LoadWords()
    {
        TextAsset asset = Resources.Load(file_name) as TextAsset;
        XmlTextReader reader = new XmlTextReader(new StringReader(asset.text));
        // With no resolver, external DTDs or entities referenced by the XML are not fetched.
        reader.XmlResolver = null;
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.XmlResolver = null;
        xmlDocument.Load(reader);
        XmlNode root = xmlDocument.DocumentElement;

        // Every child is appended to all three lists, so index i links a key to its Russian and
        // English text.
        foreach (XmlNode node in root.ChildNodes)
        {
            Words[LangType.key].Add(node.Name); 
            Words[LangType.ru].Add(GetString(node, "Ru"));
            Words[LangType.en].Add(GetString(node, "En"));
        }
        reader.Close();
    }

    public string GetWord(string key)
    {
        // Linear search: the first matching key wins, and a missing key gives an empty string.
        for (int i = 0; i < Words[LangType.key].Count; i++)
        {
            if (Words[LangType.key][i] == key)
            {
                return Words[language][i];
            }
        }

        return string.Empty;
    }

    void Translation()
    {
        foreach (Text t in translate_text)
        {
            t.text = GetWord(t.name);
        }
    }

    public void NextLanguage()
    {   
        var en = System.Enum.GetValues(typeof(LangType));
        int now_language = (int)language;
        now_language++;
        // Wraps past the last value back to 1, skipping key. ru (1) goes to en (2), and en (2)
        // goes to 3, which equals the number of values and so becomes ru (1).
        if (now_language >= en.Length) now_language = 1;
        SetLanguage((LangType)now_language);
    }

    public Sprite GetFlag()
    {
        // ru uses sprite 0 and en uses sprite 1.
        Sprite temp = LanguageSprite[(int)language - 1];
        return temp;
    }
    //System XML End

    #region Хелперы
    private XmlAttribute attribute(string name, XmlDocument doc, string value)
    {
        XmlAttribute attr = doc.CreateAttribute(name);
        attr.Value = value;
        return attr;
    }

    string GetString(XmlNode node, string name)
    {
        try
        {
            // A missing attribute makes the indexer return null and the Value access throw, so the
            // text becomes None.
            return node.Attributes[name].Value;
        }
        catch
        {
            return "None";
        }
    }
    #endregion
}
