/*
 * On the first Get, every text element's key and value are read from the Config/Texts resource
 * into a table, and later lookups use that table.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Texts by key, read once from Resources/Config/Texts.
/// </summary>
public class Trl
{
	private static Hashtable texts;

	public static string Get(string key)
	{
		if (texts == null)
			Load();
		// An unknown key gives null.
		return texts[key] as string;
	}

	private static void Load()
	{
		texts = new Hashtable();
		System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(((TextAsset)Resources.Load("Config/Texts")).text);
		foreach (System.Xml.XmlNode node in doc.GetElementsByTagName("text"))
			texts[node.Attributes["key"].Value] = node.Attributes["value"].Value;
	}
}
