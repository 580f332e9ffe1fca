/*
 * Hooks the anti-cheat library's detections to one callback and keeps a cheat marker in an XML
 * file and in ObscuredPrefs. Save writes the marker and sets the Cheats flag; Load reads it back
 * and quits the application if the file exists.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using CodeStage.AntiCheat.ObscuredTypes;

public class CheaterDetect : MonoBehaviour {

    private bool cheaterDecetion;
    private string folder;
    void Start() {
        // Both the library's obscured-value detector and ObscuredPrefs tampering detection are
        // routed to the same callback.
        CodeStage.AntiCheat.Detectors.ObscuredCheatingDetector.StartDetection(OnCheaterDetection);
        ObscuredPrefs.onAlterationDetected = OnCheaterDetection;
    }

    void OnCheaterDetection() {


    }
    /// <summary>
    /// Writes a root element named after the loaded scene, with one CH child holding Cheat="True",
    /// to folder + fileName + ".xml".
    /// </summary>
    public void Save(string fileName)
    {
        Debug.Log("Save Cheat");
        XmlDocument doc = new XmlDocument();
        XmlNode Scene = doc.CreateElement(Application.loadedLevelName);
        doc.AppendChild(Scene);
        XmlElement element = doc.CreateElement("CH");
        element.SetAttributeNode(attribute("Cheat", doc, true));
        Scene.AppendChild(element);

        doc.Save(folder + fileName + ".xml");
        ObscuredPrefs.SetBool("Cheats", true);
    }
    /// <summary>
    /// Returns quietly if the file is absent. Otherwise it reads the Cheat attribute of each child,
    /// where the last child's value wins, then quits whatever value was read.
    /// </summary>
    public void Load(string fileName)
    {
        fileName = fileName + ".xml";
        if (!File.Exists(folder + fileName))
        {
            return;
        }
        using XmlTextReader reader = new XmlTextReader(folder + fileName);
        // With no resolver, external entities and DTDs named in the file are not fetched while it
        // loads.
        reader.XmlResolver = null;
        XmlDocument doc = new XmlDocument();
        doc.Load(reader);
        XmlNode node = doc.DocumentElement;
        foreach (XmlNode child in node.ChildNodes)
        {
            cheaterDecetion = GetBool(child, "Cheat");
            
        }
        reader.Close();
        Application.Quit();
        Debug.LogError("Читак ");
    }
    /// <summary>
    /// A missing attribute or text that is not true or false throws inside the try, so either case
    /// returns false.
    /// </summary>
    private bool GetBool(XmlNode node, string name)
    {
        try
        {
            
            return bool.Parse(node.Attributes[name].Value);

        }
        catch
        {
            return false;
        }
    }
    XmlAttribute attribute(string name, XmlDocument doc, bool value)
    {
        XmlAttribute i = doc.CreateAttribute(name);
        i.Value = value.ToString();
        return i;
    }
}
