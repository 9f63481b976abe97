/*
 * Builds an XML document in memory and writes it to a file under Application.persistentDataPath.
 * The constructor stores the file name and adds a UTF-8 declaration. Callers then add elements
 * under top-level category elements that are created on demand, and Save writes the whole
 * document.
 */
using System.Xml;
using UnityEngine;

public class XMLWrite
{
	private XmlDocument m_rootDocument = new XmlDocument();
	private string m_fileName = string.Empty;
	
	public XMLWrite(string fileName)
	{
		m_fileName = fileName;
		Initialize();
	}
	
	public bool Initialize()
	{
		XmlDeclaration xmldecl;
		xmldecl = m_rootDocument.CreateXmlDeclaration("1.0", "UTF-8", null);
		m_rootDocument.AppendChild(xmldecl);
		return true;
	}

	public XmlDocument GetRoot()
	{
		return m_rootDocument;
	}
	
	public XmlElement GetSubRoot(string name)
	{
		return m_rootDocument[name];
	}

	public XmlElement CreateSubRoot(string name)
	{
		// Reuses an existing top-level element, so repeated calls with one name add children under
		// the same element.
		XmlElement subRoot = GetSubRoot(name);
		if (subRoot == null) {
			subRoot = m_rootDocument.CreateElement(name);
			m_rootDocument.AppendChild(subRoot);
		}
		return subRoot;
	}

	public XmlElement CreateChild(string categoryName, string childName)
	{
		XmlElement worker = CreateSubRoot(categoryName);
		// A new element is appended on each call, even when one named childName already exists, so
		// two calls give two siblings.
		XmlElement newElem = m_rootDocument.CreateElement(childName);
		worker.AppendChild(newElem);
		return newElem;
	}

	public XmlElement GetChild(string categoryName, string childName)
	{
		XmlElement worker = GetSubRoot(categoryName);
		if (worker == null) {
			return null;
		}
		// Returns the first matching child, or null when either the category or the child is
		// missing.
		return worker[childName];
	}

	public XmlElement CreateElement(string name)
	{
		// The element belongs to this document but is not attached, so it stays out of the saved
		// file until it is appended.
		XmlElement newElem = m_rootDocument.CreateElement(name);
		return newElem;	
	}

	public XmlElement CreateElement(XmlElement parent, string name)
	{
		XmlElement newElem = CreateElement(name);
		parent.AppendChild(newElem);
		return newElem;	
	}

	public void Save()
	{
        m_rootDocument.Save(string.Format("{0}/{1}", Application.persistentDataPath, m_fileName));
		Debug.Log(string.Format("Write {0}/{1}", Application.persistentDataPath, m_fileName));
	}
}
