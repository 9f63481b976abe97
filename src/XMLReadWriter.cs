/*
 * Loads, edits and saves an XML document in the application's persistent data folder. If the file
 * cannot be loaded, the document starts empty with only an XML declaration, so the same object can
 * build a new file. Callers add top-level elements with CreateSubRoot and children with
 * CreateElement, then call Save, which writes back to the path it loaded from.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// Description : XML ELEMENT クラス
/// </summary>
public class XMLReadWriter
{
    private bool m_isFileLoadSuccess = false;
    public XmlDocument m_rootDocument = new XmlDocument();
    private string m_fileName = string.Empty;

    public XMLReadWriter(string fileName)
    {
        m_fileName = fileName;
        Initialize();
    }

    public void Initialize()
    {
        try
        {
            // A null resolver stops loading from fetching external DTDs or entities.
            m_rootDocument.XmlResolver = null;
            m_rootDocument.Load(string.Format("{0}/{1}", Application.persistentDataPath, m_fileName));
        }
        catch
        {
            // Any load error, including a missing file, clears partly loaded content and starts a
            // new document with a UTF-8 declaration.
            m_rootDocument.RemoveAll();
            XmlDeclaration xmldecl = m_rootDocument.CreateXmlDeclaration("1.0", "UTF-8", null);
            m_rootDocument.AppendChild(xmldecl);
        }
    }

    public static string GetAttribute(XmlNode xn, string name)
    {
        if (xn.Attributes == null)
            return string.Empty;

        XmlNode node = xn.Attributes.GetNamedItem(name);
        if (node == null)
            return string.Empty;
        return node.Value;
    }

    public static bool GetAttribute(XmlNode xn, string name, out int value)
    {
        // Uses XMLRead's reader, which behaves like the one in this class. A missing attribute
        // fails to parse, is logged and gives 0.
        string valueStr = XMLRead.GetAttribute(xn, name);
		bool ret = int.TryParse(valueStr, out value);
		if(!ret)
			MessageManager.LogError(string.Format("SaveData Error {0}, {1}", name, valueStr));
        return ret;
    }

    public static bool GetAttribute(XmlNode xn, string name, out long value)
    {
        string valueStr = XMLRead.GetAttribute(xn, name);
        bool ret = long.TryParse(valueStr, out value);
        if (!ret)
            MessageManager.LogError(string.Format("SaveData Error {0}, {1}", name, valueStr));
        return ret;
    }

    public static bool GetAttribute(XmlNode xn, string name, out byte value)
    {
        string valueStr = XMLRead.GetAttribute(xn, name);
        bool ret = byte.TryParse(valueStr, out value);
        if (!ret)
            MessageManager.LogError(string.Format("SaveData Error {0}, {1}", name, valueStr));
        return ret;
    }

    public XmlDocument GetRoot()
    {
        return m_rootDocument;
    }

    public XmlElement GetSubRoot(string name)
    {
        // The indexer looks only at the document's direct children, so this finds the root element
        // when its name matches, and null otherwise.
        return m_rootDocument[name];
    }

    public XmlElement CreateSubRoot(string name)
    {
        XmlElement root = GetSubRoot(name);

        // XmlDocument allows one document element, so a new root can be appended only when none
        // exists yet.
        if (root == null)
        {
            root = m_rootDocument.CreateElement(name);
            m_rootDocument.AppendChild(root);
        }

        return root;
    }

    public XmlElement CreateElement(string name)
    {
        // The element belongs to this document but is not attached anywhere until it is appended.
        XmlElement ele = m_rootDocument.CreateElement(name);
        return ele;
    }


    public XmlElement CreateElement(XmlElement parent, string name)
    {
        XmlElement ele = CreateElement(name);
        parent.AppendChild(ele);
        return ele;
    }

    public void Save()
    {
        // Overwrites the file at the load path; the log line reports the written path.
        m_rootDocument.Save(string.Format("{0}/{1}", Application.persistentDataPath, m_fileName));
        Debug.Log((string.Format("Write {0}/{1}", Application.persistentDataPath, m_fileName)));
    }

    public XmlNode FindChildNode(XmlElement parent, string name)
    {
        XmlNodeList list = parent.ChildNodes;
        for (int i = 0; i < list.Count; i++)
        {
            // Compares Name on every direct child, including non-element nodes, and returns the
            // first match or null. Deeper descendants are not searched.
            if (list[i].Name == name)
                return list[i];
        }
        return null;
    }
}
