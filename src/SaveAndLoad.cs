/*
 * Serializes placed props to an XML file under folder. The file has one root element named after
 * the loaded scene and one Object element for each item whose name starts with Props.
 */
using System.Xml;
using UnityEngine;

public class SaveAndLoad : MonoBehaviour
{
    public string folder = string.Empty;

    // Writes every placed prop of the map (name, position, rotation).
    public void Save(string fileName)
    {
        XmlDocument doc = new XmlDocument();
        // The scene name becomes an element name, so it must be a valid XML name.
        XmlNode Scene = doc.CreateElement(Application.loadedLevelName);
        doc.AppendChild(Scene);
        foreach (ItemFunctions item in FindObjectsOfType<ItemFunctions>())
        {
            if (!item.name.StartsWith("Props"))
            {
                continue;
            }
            XmlElement element = doc.CreateElement("Object");
            // Stripping (Clone) stores the prefab name instead of the instance name.
            element.SetAttributeNode(attribute("Name", doc, item.name.Replace("(Clone)", string.Empty)));
            element.SetAttributeNode(attribute("Position", doc, Format(item.transform.position)));
            element.SetAttributeNode(attribute("Rotation", doc, Format(item.transform.eulerAngles)));
            Scene.AppendChild(element);
        }
        doc.Save(folder + fileName + ".xml");
    }

    string Format(Vector3 v)
    {
        // Invariant culture keeps a dot as the decimal mark; for example, (1.23456, 0, -2.5)
        // becomes 1.235;0;-2.5.
        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.###};{1:0.###};{2:0.###}", v.x, v.y, v.z);
    }

    XmlAttribute attribute(string name, XmlDocument doc, string value)
    {
        XmlAttribute i = doc.CreateAttribute(name);
        i.Value = value;
        return i;
    }
}
