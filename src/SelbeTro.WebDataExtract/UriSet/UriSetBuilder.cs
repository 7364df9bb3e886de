/*
 * Turns a configuration string into an IUriSet, a resettable cursor over URLs, and expands such a
 * cursor into an array. A string matching URL_REGX becomes a single-URL DefaultUriSet. Any other
 * string is loaded as XML, and the root's type attribute chooses which of the four set kinds is
 * built from its child elements. GenerateAllUris walks any set with Reset, MoveNext and
 * GetCurrent, and DefaultUriSet writes itself back in the XML shape BuildFromXml reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using SelbeTro.Common;
using SelbeTro.Common.Extension;

namespace SelbeTro.WebDataExtract.UriSet
{
    /// <summary>
    /// UriSet构造器
    /// </summary>
    public class UriSetBuilder
    {
        #region << 常量 >>
        /// <summary>
        /// 通用URL地址正则
        /// </summary>
        public const string URL_REGX = @"^((https?|http):((//)|(\\\\))+[\w\d:#@%/;$()~_?\+-=\\\.&]*)$";
        #endregion

        #region << 方法 >>
        /// <summary>
        /// 获取所有支持的XML格式
        /// </summary>
        /// <returns></returns>
        public static string[] GetAllSupportedTypes()
        {
            // Each call builds a new array, so a caller may modify the result. The order matches
            // the branches tested in BuildFromXml.
            string[] types = new string[4];
            types[0] = DefaultUriSet.TYPE;
            types[1] = IntRangeUriSet.TYPE;
            types[2] = ListUriSet.TYPE;
            types[3] = ValueListUriSet.TYPE;
            return types;
        }
        
        /// <summary>
        /// 创建IUriSet
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static IUriSet Build(string src)
        {
            //如果能匹配URL正则
            if (Regex.IsMatch(src, URL_REGX)) return new DefaultUriSet(src);
            else return BuildFromXml(src);
        }
        /// <summary>
        /// 使用XML构建IUriSet
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static IUriSet BuildFromXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            // With XmlResolver cleared, LoadXml does not fetch external DTDs or entities named in
            // the configuration text.
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(xml);
            }
            catch (Exception ex)
            {
                // Any load failure is rethrown as TargetDataException, with the original exception
                // kept as the inner exception.
                throw new TargetDataException("读取URI配置文件错误", "xml文件内容可能有错误", ex);
            }

            // The root element, wherever declarations or comments stand around it.
            return BuildFromXml(doc.DocumentElement);
        }
        /// <summary>
        /// 使用XML构建IUriSet
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static IUriSet BuildFromXml(XmlElement xml)
        {
            // A missing type attribute falls back to Default. Every comparison below ignores case,
            // so type="default" also selects DefaultUriSet.
            string type = xml.HasAttribute("type") ? xml.Attributes["type"].Value : DefaultUriSet.TYPE;

            //创建默认URI
            if(string.Equals(type,DefaultUriSet.TYPE,StringComparison.CurrentCultureIgnoreCase))
            {
                // A bare name in SelectSingleNode matches only direct child elements, so a UriText
                // nested deeper is not found and the exception below is thrown.
                if(xml.SelectSingleNode("UriText") != null)
                    return new DefaultUriSet(xml.SelectSingleNode("UriText").InnerText);
                
                throw new InvalidUriSetException("DefaultUriSet创建错误", "找不到UriText节点");
            }
            //创建IntRangUri
            else if (string.Equals(type, IntRangeUriSet.TYPE, StringComparison.CurrentCultureIgnoreCase))
            {
                string uriText = xml.SelectSingleNode("UriText") != null ? xml.SelectSingleNode("UriText").InnerText : null;
                string parameterName = xml.SelectSingleNode("ParameterName") != null ? xml.SelectSingleNode("ParameterName").InnerText : null;
                string start = xml.SelectSingleNode("Start") != null ? xml.SelectSingleNode("Start").InnerText : null;
                string end = xml.SelectSingleNode("End") != null ? xml.SelectSingleNode("End").InnerText : null;
                string increment = xml.SelectSingleNode("Increment")!=null ?xml.SelectSingleNode("Increment").InnerText:null;

                if(string.IsNullOrEmpty(uriText)) 
                    throw new InvalidUriSetException("创建IntRangUri错误", "找不到UriText节点");
                // Start and End must both be present and pass IsInteger. ParameterName is never
                // checked and may reach the constructor as null.
                if (string.IsNullOrEmpty(start) || !start.IsInteger())
                    throw new InvalidUriSetException("创建IntRangUri错误", "\"Start\"节点非Int32类型数据");
                if (string.IsNullOrEmpty(end) || !end.IsInteger())
                    throw new InvalidUriSetException("创建IntRangUri错误", "\"End\"节点非Int32类型数据");
                
                if (!string.IsNullOrEmpty(increment) && !increment.IsInteger())
                    throw new InvalidUriSetException("创建IntRangUri错误", "\"Increment\"节点非Int32类型数据");
                // Increment is optional. If it is present it must pass IsInteger, and if it is
                // absent the four-argument constructor is used. For example, Start 1, End 5 and
                // Increment 2 select the five-argument overload with 1, 5 and 2.
                if(!string.IsNullOrEmpty(increment))
                    return new IntRangeUriSet(uriText, parameterName, int.Parse(start), int.Parse(end),int.Parse(increment));
                return new IntRangeUriSet(uriText, parameterName, int.Parse(start), int.Parse(end));
            }
            //创建ListUri
            else if (string.Equals(type, ListUriSet.TYPE, StringComparison.CurrentCultureIgnoreCase))
            {
                // The path matches UriText elements inside a UriList child. If none exist, the set
                // is returned empty rather than rejected.
                XmlNodeList uriNodes = xml.SelectNodes("UriList/UriText");
                ListUriSet listUri = new ListUriSet();
                foreach (XmlNode uriNode in uriNodes)
                    listUri.AddUrl(uriNode.InnerText);
                return listUri;
            }
            //创建ValueListUriSet
            else if (string.Equals(type, ValueListUriSet.TYPE, StringComparison.CurrentCultureIgnoreCase))
            {
                // A value list requires a UriText template. Its ValueList/Value entries are
                // optional and are added in document order.
                string uriText = xml.SelectSingleNode("UriText") != null ? xml.SelectSingleNode("UriText").InnerText : null;
                if(string.IsNullOrEmpty(uriText))
                    throw new InvalidUriSetException("创建IntRangUri错误", "找不到UriText节点");
                
                ValueListUriSet listUri = new ValueListUriSet(uriText);
                XmlNodeList parameters = xml.SelectNodes("ValueList/Value");
                foreach (XmlNode parameter in parameters)
                    listUri.AddParameterValue(parameter.InnerText);
                return listUri;
            }
            //抛出异常
            throw new InvalidUriSetException("创建IUriSet异常", "未知的类型数据:"+type);
        }
        /// <summary>
        /// 遍历UriSet中的所有URL
        /// </summary>
        /// <param name="uriset">uri集</param>
        /// <returns>Url集</returns>
        public static Uri[] GenerateAllUris(IUriSet uriset)
        {
               // A null set yields an empty array instead of an exception.
               IList<Uri> urls = new List<Uri>();
                if(uriset!=null)
                {
                    // Reset runs first, so a set that was already walked, fully or partly, is
                    // expanded from its start. For a DefaultUriSet the loop adds one URI: the
                    // first MoveNext returns true and the second returns false.
                    uriset.Reset();
                    while(uriset.MoveNext())
                    {
                        urls.Add(uriset.GetCurrent());
                    }
                }
                return urls.ToArray();
        }
        #endregion
        
    }

    /// <summary>
    /// 默认的UriSet实现
    /// </summary>
    class DefaultUriSet:IUriSet
    {
        #region << 字段 >>
        public const string TYPE = "Default";
        private Uri _uri;
        /// <summary>
        /// Records whether MoveNext has already reported the single URL since the last Reset. It
        /// starts false, so a new instance can be walked without calling Reset.
        /// </summary>
        private bool _mark;
        #endregion

        #region << 属性 >>
        public Uri Url { get { return _uri; } }
        #endregion

        #region << 构造方法 >>
        public DefaultUriSet(string url)
        {
            if (string.IsNullOrEmpty(url))
                throw new ArgumentException("uri为空或空引用");
            // The Uri constructor throws UriFormatException for a relative or malformed string, so
            // every instance holds an absolute URI.
            _uri = new Uri(url);
        }
        #endregion

        #region << 方法 >>
        public void Reset() { _mark = false; }
        public Uri GetFirst() { return _uri; }
        /// <summary>
        /// GetCurrent returns the same URI whatever the cursor state, even before MoveNext or after
        /// it has returned false.
        /// </summary>
        public Uri GetCurrent(){ return _uri;}
        /// <summary>
        /// Returns true once after each Reset, then false until Reset is called again.
        /// </summary>
        public bool MoveNext()
        {
            if (!_mark)
            {
                _mark = true;
                return true;
            }
            return false;
        }
        public XmlElement ToXml(XmlDocument doc)
        {
            // The element is named after the class, but BuildFromXml reads only the type attribute
            // and the UriText child. The element is not attached to doc, so the caller must append
            // it.
            XmlElement xmlIUriSet = doc.CreateElement(typeof(DefaultUriSet).Name);
            XmlAttribute attrType = doc.CreateAttribute("type");
            attrType.Value = DefaultUriSet.TYPE;
            xmlIUriSet.Attributes.Append(attrType);

            XmlElement xmlUri = doc.CreateElement("UriText");
            // AbsoluteUri writes the normalized form, which can differ from the text originally
            // given, for example a lowercased scheme or escaped characters.
            xmlUri.InnerText = _uri.AbsoluteUri;
            xmlIUriSet.AppendChild(xmlUri);
            
            return xmlIUriSet;
        }
        public override string ToString() { return _uri.AbsoluteUri; }
        #endregion

        
    }
}
