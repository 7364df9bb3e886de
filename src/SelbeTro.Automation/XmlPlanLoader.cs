/*
 * Turns a plan source into Plan objects. An XmlDocument is used as it is, a string ending in .xml
 * or .plan is loaded as a file, any other string is parsed as XML text, and any other source gives
 * an empty array. Each document goes to LoadFromXmlDoc, whose BuildPlan reads the schedule with
 * BuildSchedule and each action with BuildAction. File and string loads do not resolve external
 * resources, and they wrap any failure in PlanLoadFailedException.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.IO;

namespace SelbeTro.Automation
{
    /// <summary>
    /// 从XML中加载计划
    /// </summary>
    public class XmlPlanLoader : IPlanLoader
    {
        #region IPlanLoader 成员

        public Plan[] Load( object source )
        {
            if ( source is XmlDocument )
                return LoadFromXmlDoc( (XmlDocument)source );
            else if ( source is string )
            {
                string src = ( string )source;
                // EndsWith, not Path.GetExtension, which throws on the '<', '>' and '"' of XML text.
                if ( src.EndsWith( ".xml", StringComparison.CurrentCultureIgnoreCase ) || src.EndsWith( ".plan", StringComparison.CurrentCultureIgnoreCase ) )
                    return LoadFromXmlFile( src );
                else
                    return LoadFromXmlString( src );
            }

            // Null and any other source type end up here.
            return new Plan[] { };
        }

        #endregion

        protected Plan[] LoadFromXmlFile( string xmlfile )
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load( xmlfile );
                return LoadFromXmlDoc( doc );
            }
            catch ( Exception myerr )
            {
                // The try also covers plan building, so errors in plan content are wrapped too,
                // together with the file path.
                throw new PlanLoadFailedException( "Load from Xml file", xmlfile, "Reason:", myerr );
            }
        }

        protected Plan[] LoadFromXmlString(string xmlstr)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml( xmlstr );
                return LoadFromXmlDoc( doc );
            }
            catch ( Exception err )
            {
                throw new PlanLoadFailedException( "Load from Xml String", "", "Reason:", err );
            }
        }

        /// <summary>
        /// Load calls this directly for an XmlDocument, so errors from plan building reach that
        /// caller unwrapped.
        /// </summary>
        protected Plan[] LoadFromXmlDoc( XmlDocument doc )
        {
            List<Plan> plans = new List<Plan>();

            // The document's last child is taken as the root, so a comment after the root element,
            // or a root not named Plan or Plans, gives an empty array.
            if ( doc.LastChild.Name.Equals( "Plan", StringComparison.CurrentCultureIgnoreCase ) )
                plans.Add( BuildPlan( doc.LastChild ) );
            else if ( doc.LastChild.Name.Equals( "Plans", StringComparison.CurrentCultureIgnoreCase ) )
            {
                // Every child node of Plans, comments included, is passed to BuildPlan and needs a
                // Name child.
                foreach ( XmlNode node in doc.LastChild.ChildNodes )
                    plans.Add( BuildPlan( node ) );
            }

            return plans.ToArray();
        }

        #region 辅助函数

        private Plan BuildPlan( XmlNode node )
        {
            // Name and Schedule are required, and a missing one throws NullReferenceException;
            // actions are added in document order.
            XmlNode name = node.SelectSingleNode( "Name" );
            string xname = name.InnerText;

            Schedule schedule = BuildSchedule( node.SelectSingleNode( "Schedule" ) );
            Plan plan = new Plan( xname, schedule );
            XmlNodeList actions=node.SelectNodes("Action");
            foreach (XmlNode action in actions)
                plan.InsertAction( BuildAction(action) );

            return plan;
        }

        private Schedule BuildSchedule( XmlNode node )
        {
            // Hour, Minute and Second must each exist and parse as an int, and their values are
            // not range-checked here.
            int hour = int.Parse( node.SelectSingleNode( "Hour" ).InnerText );
            int minute = int.Parse( node.SelectSingleNode( "Minute" ).InnerText );
            int second = int.Parse( node.SelectSingleNode( "Second" ).InnerText );

            return new Schedule( hour, minute, second );
        }

        private IAction BuildAction( XmlNode node )
        {
            string action = node.SelectSingleNode( "ClassName" ).InnerText;
            // ServerName is optional and is passed as null when absent.
            string server = node.SelectSingleNode( "ServerName" ) != null ? node.SelectSingleNode( "ServerName" ).InnerText : null;
            IAction iaction = ActionBuilder.Build( action, server );

            XmlNodeList paramNodes = node.SelectNodes( "Parameter" );
            foreach ( XmlNode paramNode in paramNodes )
            {
                // Each Parameter needs a Name attribute. Direction and KeywordType are optional
                // and passed as null, and the element text is decoded with XmlCoder before
                // SetParameter gets it.
                string keyword = paramNode.Attributes["KeywordType"] != null ? paramNode.Attributes["KeywordType"].Value : null;
                string direction = paramNode.Attributes["Direction"] != null ? paramNode.Attributes["Direction"].Value : null;
                iaction.SetParameter( paramNode.Attributes["Name"].Value, SelbeTro.Common.Coder.XmlCoder.Decode( paramNode.InnerText ), direction, keyword );
            }
            // Parameters read from the plan reach the action's fields before it runs.
            iaction.ApplyBuiltInParameters();

            return iaction;
        }

        #endregion
    }
}
