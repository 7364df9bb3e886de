/*
 * Holds one named action parameter with a value, a direction (constant, input, output or both) and
 * an optional keyword. Parameters come from the constructors, from Create with a direction name or
 * a marker string such as %O%, or from FromXml. ToXml writes Name, Value, Direction and Keyword
 * child elements that FromXml reads back. The list overloads write or read a set of these under
 * one RuntimeParameters element. Values are written as their ToString text, so a parameter read
 * back holds that decoded text, not the original object.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text.RegularExpressions;
using SelbeTro.Common.Coder;

namespace SelbeTro.Automation
{
    /// <summary>
    /// 动作运行参数
    /// </summary>
    public class RuntimeParameter : ICloneable
    {
        /// <summary>
        /// The direction marker that Create(string, string) reads: %I%, %O% or %B%, optionally with
        /// ":keyword".
        /// </summary>
        public const string REG_EXP = "^%([A-Z])(:([A-Za-z]+))?%";

        private string _name;
        private object _value;
        private string _keyword;
        /// <summary>
        /// Constructors that take no direction leave this at the enum's default value.
        /// </summary>
        private ParameterDirection _direction;

        public string Name
        {
            get { return _name; }
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// False for both a null and an empty keyword.
        /// </summary>
        public bool HasKeyword
        {
            get { return !string.IsNullOrEmpty(_keyword); }
        }

        public string KeyWord
        {
            get { return _keyword; }
            set { _keyword = value; }
        }

        /// <summary>
        /// Only None counts as constant; Both makes IsInput and IsOutput true together.
        /// </summary>
        public bool IsConstant
        {
            get { return _direction == ParameterDirection.None; }
        }

        public bool IsInput
        {
            get
            {
                return _direction == ParameterDirection.Input || _direction == ParameterDirection.Both;
            }
        }

        public bool IsOutput
        {
            get
            {
                return _direction == ParameterDirection.Output || _direction == ParameterDirection.Both;
            }
        }

        public ParameterDirection ParameterDirection
        {
            get { return _direction; }
            set { _direction = value; }
        }

        /// <summary>
        /// Every constructor rejects a null or empty name with ArgumentException, and the name
        /// cannot change later because Name has no setter.
        /// </summary>
        public RuntimeParameter( string name )
        {
            if ( string.IsNullOrEmpty( name ) ) throw new ArgumentException( "oarametername can not be null" );
            _name = name;

            _value = null;
        }

        public RuntimeParameter( string name, object value )
        {
            if ( string.IsNullOrEmpty( name ) ) throw new ArgumentException( "oarametername can not be null" );
            _name = name;

            _value = value;
        }

        public RuntimeParameter( string name, object value, ParameterDirection direction )
        {
            if ( string.IsNullOrEmpty( name ) ) throw new ArgumentException( "oarametername can not be null" );
            _name = name;
            _value = value;
            _direction = direction;
        }

        public RuntimeParameter( string name, object value, ParameterDirection direction, string keyword )
        {
            if ( string.IsNullOrEmpty( name ) ) throw new ArgumentException( "oarametername can not be null" );

            _name = name;
            _value = value;
            _direction = direction;
            _keyword = keyword;
        }

        /// <summary>
        /// Value is passed on as the same reference, so a mutable value object is shared by the
        /// original and the clone.
        /// </summary>
        public object Clone()
        {
            return new RuntimeParameter(Name,Value,this.ParameterDirection,KeyWord);
        }

        public override string ToString()
        {
            return "Direction:" + _direction.ToString() + ",Name:" + _name + ",Value:" + ( _value != null ? _value.ToString() : "null" );
        }

        /// <summary>
        /// Elements are created from doc and returned unattached, so the caller appends them into
        /// that same document.
        /// </summary>
        public XmlElement ToXml( XmlDocument doc )
        {
            XmlElement parameter = doc.CreateElement( "Parameter" );

            XmlElement name = doc.CreateElement( "Name" );
            name.InnerText = Name;
            parameter.AppendChild( name );

            XmlElement value = doc.CreateElement( "Value" );
            // A null value is written as an empty Value element rather than left out, so FromXml
            // still finds a Value node.
            value.InnerText = Value != null ? XmlCoder.Encode( Value.ToString() ) : string.Empty;
            parameter.AppendChild( value );

            XmlElement direction = doc.CreateElement( "Direction" );
            direction.InnerText = _direction.ToString();
            parameter.AppendChild( direction );

            // The Keyword element is written only when a keyword is set, and FromXml gives null
            // for a missing one.
            if ( !string.IsNullOrEmpty( _keyword ) )
            {
                XmlElement keyword = doc.CreateElement( "Keyword" );
                keyword.InnerText = XmlCoder.Encode( _keyword );
                parameter.AppendChild( keyword );
            }

            return parameter;
        }

        public static RuntimeParameter Create(string name, object value, string directstr, string keyword)
        {
            // A null or empty direction name gives None; otherwise Enum.Parse matches the name
            // ignoring case and throws ArgumentException on an unknown one.
            ParameterDirection direction = string.IsNullOrEmpty( directstr ) ? ParameterDirection.None : ( ParameterDirection )Enum.Parse( typeof( ParameterDirection ), directstr, true );
            return new RuntimeParameter( name, value, direction, keyword );
        }

        public static RuntimeParameter Create(string name, string valuestring)
        {
            // The pattern is anchored only at the start, so text after the closing % is dropped:
            // "%O%abc" still gives an Output parameter with a null value. The letter class is
            // uppercase and the match is case-sensitive, so "%i%" stays a plain value. A null
            // valuestring makes Regex.IsMatch throw ArgumentNullException.
            if (Regex.IsMatch(valuestring, REG_EXP))
            {
                Match result = Regex.Match( valuestring, REG_EXP );

                RuntimeParameter param = null;
                // Only %I%, %O% or %B%, each optionally with ":keyword" (as in %I:Url%), sets
                // Input, Output or Both with no value. Any other match keeps the whole string as a
                // value with the default direction.
                if ( string.Equals( result.Groups[1].Value, "I", StringComparison.CurrentCultureIgnoreCase ) )
                    param = new RuntimeParameter( name, null, ParameterDirection.Input );
                else if ( string.Equals( result.Groups[1].Value, "O", StringComparison.CurrentCultureIgnoreCase ) )
                    param = new RuntimeParameter( name, null, ParameterDirection.Output ); 
                else if ( string.Equals( result.Groups[1].Value, "B", StringComparison.CurrentCultureIgnoreCase ) )
                    param = new RuntimeParameter( name, null, ParameterDirection.Both ); 
                else
                    param = new RuntimeParameter( name, valuestring );

                // Group 3 holds the keyword letters without the colon, so "%O:Result%" gives
                // keyword "Result"; this also runs in the plain-value branch, where "%X:Foo%"
                // keeps that whole string as its value with keyword "Foo".
                param.KeyWord = result.Groups[3].Success ? result.Groups[3].Value : null;
                return param;
            }
            else
                return new RuntimeParameter( name, valuestring );
        }

        /// <summary>
        /// A missing Name element throws. A missing Value gives a null value, and a missing Keyword
        /// gives a null keyword.
        /// </summary>
        public static RuntimeParameter FromXml( XmlElement xml )
        {
            XmlNode name = xml.SelectSingleNode( "Name" );
            XmlNode value = xml.SelectSingleNode( "Value" );

            if ( name == null ) throw new Exception("Invalid RuntimeParameter XML Element");
            RuntimeParameter param = new RuntimeParameter( name.InnerText, value != null ? XmlCoder.Decode( value.InnerText ) : null );
            param.KeyWord = xml.SelectSingleNode( "Keyword" ) != null ? XmlCoder.Decode( xml.SelectSingleNode( "Keyword" ).InnerText ) : null;
            // A missing Direction element sets None, and Direction text that Enum.Parse rejects is
            // swallowed, which leaves the direction the two-argument constructor set.
            try
            {
                param.ParameterDirection = xml.SelectSingleNode( "Direction" ) != null
                    ? ( ParameterDirection )Enum.Parse( typeof( ParameterDirection ), xml.SelectSingleNode( "Direction" ).InnerText, true )
                    : ParameterDirection.None;
            }
            catch
            {
            }

            return param;
        }

        /// <summary>
        /// Reads only the direct Parameter children, so xml is the RuntimeParameters element that
        /// ToXml builds. Results are appended to paras without clearing it, and the return value
        /// counts only this call's additions; if one element throws, the ones before it stay in
        /// paras.
        /// </summary>
        public static int FromXml(XmlElement xml, List<RuntimeParameter> paras)
        {
            XmlNodeList nodes = xml.SelectNodes( "Parameter" );

            int i = 0;
            foreach ( XmlNode node in nodes )
            {
                paras.Add( RuntimeParameter.FromXml( (XmlElement)node ) );
                i++;
            }

            return i;
        }

        public static XmlElement ToXml(XmlDocument doc, RuntimeParameter[] parameters)
        {
            XmlElement xml = doc.CreateElement( "RuntimeParameters" );

            foreach ( RuntimeParameter p in parameters )
                xml.AppendChild( p.ToXml( doc ) );

            return xml;
        }
    }
}
