/*
 * Holds a wiki's name, hostname and script path and converts them to and from XML. ToString writes
 * a wiki root with a name attribute plus hostname and basepath children, and the string
 * constructor reads that shape back. The parameterless constructor gives Wikimedia Commons
 * defaults.
 */
using System.Xml;

namespace Commonplace.Domain
{
    public class WikiConnectionConfig
    {
        private string _name;
        private string _hostname;
        private string _basePath;

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public string Hostname
        {
            get { return this._hostname; }
            set { this._hostname = value; }
        }

        public string BasePath
        {
            get { return this._basePath; }
            set { this._basePath = value; }
        }

        public WikiConnectionConfig()
        {
            this.Name = "Wikimedia Commons";
            this.Hostname = "commons.wikimedia.org";
            this.BasePath = "/w/index.php";
        }

        public WikiConnectionConfig(string xml)
        {
            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external entities or DTDs the text refers
            // to.
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(xml);

            XmlElement wikiNode  = xmldoc.DocumentElement;
            // Each // path matches the first such element anywhere in the document; if one is
            // missing, the as-cast yields null and reading InnerText throws.
            XmlElement hostnameNode = xmldoc.SelectSingleNode("//hostname") as XmlElement;
            XmlElement basepathNode = xmldoc.SelectSingleNode("//basepath") as XmlElement;

            // A missing name attribute gives an empty string here rather than an error.
            this._name = wikiNode.GetAttribute("name");
            this._hostname = hostnameNode.InnerText;
            this._basePath = basepathNode.InnerText;
        }

        public override string ToString()
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.AppendChild(xmldoc.CreateElement("wiki"));
            XmlElement hostnameNode = xmldoc.CreateElement("hostname");
            XmlElement basepathNode = xmldoc.CreateElement("basepath");
            xmldoc.DocumentElement.SetAttribute("name", this.Name);
            hostnameNode.InnerText = this.Hostname;
            basepathNode.InnerText = this.BasePath;
            xmldoc.DocumentElement.AppendChild(hostnameNode);
            xmldoc.DocumentElement.AppendChild(basepathNode);
            // For the defaults this yields <wiki name="Wikimedia
            // Commons"><hostname>commons.wikimedia.org</hostname><basepath>/w/index.php</basepath></wiki>.
            return xmldoc.OuterXml;
        }
    }
}
