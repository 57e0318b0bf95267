// A small replacement for the XML reader behind KeepAlive.levelXML: only the two members that the
// scripts call, the parsing handed on to System.Xml.Linq.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public class XMLNode
{
    readonly XDocument document;

    public XMLNode(string xml)
    {
        document = XDocument.Parse(xml);
    }

    /// <summary>
    /// A path such as "levelData>0>level>2>txtGoal>0>_text": an element name, then which of the
    /// elements of that name (from 0), and so on; "_text" is the element's text.
    /// </summary>
    public string GetValue(string path)
    {
        var steps = path.Split('>');
        return ((XElement)Walk(steps)).Value;
    }

    /// <summary>Every element of the last name in the path, such as "levelData>0>level".</summary>
    public List<XElement> GetNodeList(string path)
    {
        var steps = path.Split('>');
        return Walk(steps).Elements(steps[^1]).ToList();
    }

    XContainer Walk(string[] steps)
    {
        XContainer node = document;
        for (int i = 0; i + 1 < steps.Length; i += 2)
            node = node.Elements(steps[i]).ElementAt(int.Parse(steps[i + 1]));
        return node;
    }
}
