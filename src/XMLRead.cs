/*
 * Gives read-only access to an XML file in the application's persistent data folder. The
 * constructor loads the file once, and GetRoot, GetCategoryRoot and GetChild return null if that
 * load failed. The static GetAttribute overloads read attributes and parse them as numbers,
 * logging any parse failure.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// Description : XML 読み込みクラス
/// </summary>
public class XMLRead
{
    private XmlDocument m_rootDocument = new XmlDocument();
    private string m_fileName = string.Empty;
    private bool m_isFileLoadSuccess = false;

    public XMLRead(string fileName)
    {
        m_fileName = fileName;
        Initialize();
    }

    public bool Initialize()
    {
        try
        {
            // A null resolver stops the loader from fetching external DTDs or entities.
            m_rootDocument.XmlResolver = null;
            m_rootDocument.Load(string.Format("{0}/{1}", Application.persistentDataPath, m_fileName));
        }
        catch
        {
            // Any load error, including a missing file, returns false and leaves
            // m_isFileLoadSuccess false.
            return false;
        }
        m_isFileLoadSuccess = true;
        return true;
    }

    public XmlDocument GetRoot()
    {
        if (!m_isFileLoadSuccess)
            return null;
        return m_rootDocument;
    }

    public XmlElement GetCategoryRoot(string name)
    {
        if (!m_isFileLoadSuccess)
            return null;
        // The document indexer returns the first top-level child element with this name. That can
        // only be the root element, or null.
        return m_rootDocument[name];
    }

    public XmlElement GetChild(string categoryName, string childName)
    {
        if (!m_isFileLoadSuccess)
            return null;
        XmlElement cate = GetCategoryRoot(categoryName);
        if (cate == null) return null;
        // Returns the first direct child element of the category with this name, or null.
        return cate[childName];
    }

    public static string GetAttribute(XmlNode xn, string name)
    {
        // Missing attributes give an empty string instead of null.
        if (xn.Attributes == null)
            return string.Empty;

        XmlNode node = xn.Attributes.GetNamedItem(name);
        if (node == null)
            return string.Empty;
        return node.Value;
    }

    public static bool GetAttribute(XmlNode xn, string name, out int value)
    {
        string valueStr = GetAttribute(xn, name);
        // An absent attribute yields an empty string, which fails to parse, so it is logged and
        // value is 0.
        bool ret = int.TryParse(valueStr, out value);
        if (!ret)
            MessageManager.LogError(string.Format("SaveData Error {0}, {1}", name, valueStr));
        return ret;
    }

    public static bool GetAttribute(XmlNode xn, string name, out long value)
    {
        string valueStr = GetAttribute(xn, name);
        bool ret = long.TryParse(valueStr, out value);
        if (!ret)
            MessageManager.LogError(string.Format("SaveData Error {0}, {1}", name, valueStr));
        return ret;
    }

    public static bool GetAttribute(XmlNode xn, string name, out byte value)
    {
        string valueStr = GetAttribute(xn, name);
        // byte.TryParse also fails for values outside 0 to 255.
        bool ret = byte.TryParse(valueStr, out value);
        if (!ret)
            MessageManager.LogError(string.Format("SaveData Error {0}, {1}", name, valueStr));
        return ret;
    }
}
