/*
 * Describes where a repository lives: a type string split at '/' into main and sub type, a
 * container, a sheet and an optional attribute inject. When a bound inject reports that it affects
 * the profile, Container and Sheet return the inject's rewritten values, while RawContainer and
 * RawSheet return the stored ones. A profile can be parsed from a path or from an XML fragment. It
 * is written back to XML with its raw values, and the inject is kept by type and parameters so it
 * can be rebuilt on load.
 */
using System;
using System.IO;
using System.Xml;

namespace SelbeTro.Common.Repository
{
    public class RepositoryProfile
    {
        public const char SEPARATOR_CHAR = '/';
        public const string SEPARATOR_STRING = "/";

        public const string DEFAULT_TYPE = "file/xml";

        private string _type;
        private string _container;
        private string _sheet;
        private IRepositoryAttributeInject _inject = null;

        public RepositoryProfile(string container, string sheet) : this(DEFAULT_TYPE, container, sheet)
        {
        }

        public RepositoryProfile(string type, string container, string sheet)
        {
            // One of container and sheet may be missing, but a profile with neither is rejected.
            if (string.IsNullOrEmpty(container) && string.IsNullOrEmpty(sheet))
                throw new ArgumentNullException("（存储信息）：缺少文件夹路径或文件名。");
            _type = type;
            _container = container;
            _sheet = sheet;
        }

        public string Type {
            // A null or empty stored type reads as DEFAULT_TYPE, so MainType, SubType and ToXml
            // always see a non-empty type.
            get { return !string.IsNullOrEmpty(this._type) ? _type : DEFAULT_TYPE; }
        }

        public string MainType
        {
            // Returns the text before the first '/': "file/xml" gives "file", and a type without
            // '/' is returned whole.
            get { return this.Type.IndexOf(SEPARATOR_CHAR) > -1 ? this.Type.Substring(0, this.Type.IndexOf(SEPARATOR_CHAR)) : this.Type; }
        }

        public string SubType
        {
            // Returns the text after the first '/': "file/xml" gives "xml", "a/b/c" gives "b/c",
            // and a type without '/' gives null.
            get { return this.Type.IndexOf(SEPARATOR_CHAR) > -1 ? this.Type.Substring(this.Type.IndexOf(SEPARATOR_CHAR) + 1) : null; }
        }

        public string Container
        {
            // The setter writes the raw field, so while an effective inject is bound, a value set
            // here may read back differently.
            get { return HasValuableInject ? this._inject.InjectAttributeAgainstContainer(this) : this._container; }
            set { this._container = value; }
        }


        public string Sheet
        {
            get { return HasValuableInject ? _inject.InjectAttributeAgainstSheet(this) : this._sheet; }
            set { this._sheet = value; }
        }

        public string RawContainer
        {
            get { return this._container; }
            set { this._container = value; }
        }

        public string RawSheet
        {
            get { return this._sheet; }
            set { this._sheet = value; }
        }

        public bool HasValuableInject
        {
            // An inject that is bound but reports no effect on this profile is ignored by the
            // Container and Sheet getters and is left out by ToXml.
            get { return this._inject != null && this._inject.DoesAffectOn(this); }
        }

        public IRepositoryAttributeInject Inject
        {
            get { return this._inject; }
        }

        public void BindInject(IRepositoryAttributeInject inject)
        {
            this._inject = inject;
        }

        public override string ToString()
        {
            // Uses the raw container and sheet, not the injected values.
            return this.Type + " : " + this._container + " | " + this._sheet;
        }

        public string ToXml()
        {
            return RepositoryProfile.ToXml(new XmlDocument(), this).OuterXml;
        }

        public static bool TypeEquals(string t1, string t2)
        {
            return string.Equals(t1, t2, StringComparison.CurrentCultureIgnoreCase);
        }

        public static RepositoryProfile FromString(string str)
        {
            // Null or empty input yields null. A string wrapped in XmlConstant's begin and end
            // tags is parsed as XML. Anything else is split as a path, e.g. "data/orders.xml"
            // becomes container "data" and sheet "orders.xml" with the default type.
            if (string.IsNullOrEmpty(str))
                return null;
            else if (str.StartsWith(XmlConstant.XML_BEGIN_TAG) && str.EndsWith(XmlConstant.XML_END_BASE_TAG))
                return RepositoryProfile.FromXml(str);
            else
                return new RepositoryProfile(Path.GetDirectoryName(str), Path.GetFileName(str));
        }

        public static RepositoryProfile FromXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(xml);
            }
            catch (Exception ex)
            {
                throw new RepositoryException("存储库无法从Xml中正确还原。", ex);
            }

            // The document's last top-level node is taken as the repository element; if that node
            // is not an element, the cast yields null.
            return FromXml(doc.LastChild as XmlElement);
        }

        public static RepositoryProfile FromXml(XmlElement xml)
        {
            string type = null;
            if (xml.HasAttribute("Type"))
                type = xml.Attributes["Type"].Value;
            else
                type = DEFAULT_TYPE;

            string container = (xml.SelectSingleNode("Container") != null) ? xml.SelectSingleNode("Container").InnerText : null;
            string sheet = (xml.SelectSingleNode("Sheet") != null) ? xml.SelectSingleNode("Sheet").InnerText : null;
            RepositoryProfile repo = new RepositoryProfile(type, container, sheet);

            string injectType = null;
            string injectParaString = null;
            // The inject is rebuilt from its Type attribute and the text of its first child, with
            // empty text passed as null. An unrecognised type makes the builder throw.
            XmlElement xmlInject = xml.SelectSingleNode("Inject") as XmlElement;
            if (xmlInject != null)
            {
                injectType = (xmlInject.HasAttribute("Type")) ? xmlInject.Attributes["Type"].Value : null;
                injectParaString = (xmlInject.HasChildNodes) ? xmlInject.FirstChild.InnerText : null;
                repo.BindInject(RepositoryAttributeInjectBuilder.Build(injectType, !string.IsNullOrEmpty(injectParaString) ? injectParaString : null));
            }

            return repo;
        }

        public static XmlElement ToXml(XmlDocument doc, RepositoryProfile repository)
        {
            XmlElement element = doc.CreateElement("Repository");

            XmlAttribute type = doc.CreateAttribute("Type");
            type.Value = repository.Type;
            element.Attributes.Append(type);

            XmlElement container = doc.CreateElement("Container");
            // Raw values are written so that injected rewrites are not frozen into the stored XML.
            container.InnerText = repository.RawContainer;
            element.AppendChild(container);

            XmlElement sheet = doc.CreateElement("Sheet");
            sheet.InnerText = repository.RawSheet;
            element.AppendChild(sheet);

            if (repository.HasValuableInject)
            {
                XmlElement xmlInject = doc.CreateElement("Inject");
                XmlAttribute xmlInjectType = doc.CreateAttribute("Type");
                xmlInjectType.Value = repository.Inject.Type;
                xmlInject.Attributes.Append(xmlInjectType);
                xmlInject.InnerText = repository.Inject.ParaString;
                element.AppendChild(xmlInject);
            }

            return element;
        }
    }
}
