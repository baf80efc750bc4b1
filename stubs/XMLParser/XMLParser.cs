// Stand-in for the third-party XMLParser, XMLNode and XMLNodeList scripts the game used (named
// in its about text), written from their callers: a parsed document is a table of nested tables.
using System.Collections;
using System.Xml;

/// <summary>An element: "_name", "_text" (its own text, trimmed, "" when none), "@attr" for each
/// attribute, and an XMLNodeList for each child tag.</summary>
public class XMLNode : Hashtable { }

public class XMLNodeList : ArrayList { }

public class XMLParser
{
    /// <summary>Returns a table holding the document element, in a list under its tag.</summary>
    public XMLNode Parse(string content)
    {
        XmlDocument document = new XmlDocument();
        document.LoadXml(content);
        XMLNode root = new XMLNode();
        Add(root, document.DocumentElement);
        return root;
    }

    static void Add(XMLNode parent, XmlElement element)
    {
        XMLNode node = new XMLNode();
        node["_name"] = element.Name;
        string text = "";
        foreach (XmlNode child in element.ChildNodes)
        {
            if (child is XmlElement e) Add(node, e);
            else if (child is XmlText || child is XmlCDataSection) text += child.Value;
        }
        node["_text"] = text.Trim();
        foreach (XmlAttribute a in element.Attributes) node["@" + a.Name] = a.Value;
        if (!(parent[element.Name] is XMLNodeList list)) parent[element.Name] = list = new XMLNodeList();
        list.Add(node);
    }
}
