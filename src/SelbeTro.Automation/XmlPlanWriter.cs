using System;
using System.IO;
using System.Xml;
using SelbeTro.Common.Coder;

namespace SelbeTro.Automation
{
    /// <summary>
    /// Writes plans as a plan file XmlPlanLoader reads: each action's type name, assembly file (its
    /// path when it is not in the program folder) and built-in parameters. A plan without a
    /// schedule is written to run daily at 00:00:00, since the file format always holds one.
    /// </summary>
    public class XmlPlanWriter
    {
        public static void Write(Plan[] plans, string file)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("Plans"));
            foreach (Plan plan in plans)
            {
                XmlElement xml = Append(root, "Plan", null);
                Append(xml, "Name", plan.Name);
                XmlElement schedule = Append(xml, "Schedule", null);
                Append(schedule, "Hour", plan.IsScheduled ? plan.Schedule.Hour.ToString() : "0");
                Append(schedule, "Minute", plan.IsScheduled ? plan.Schedule.Minute.ToString() : "0");
                Append(schedule, "Second", plan.IsScheduled ? plan.Schedule.Second.ToString() : "0");
                foreach (IAction action in plan.Actions)
                {
                    XmlElement step = Append(xml, "Action", null);
                    Append(step, "ClassName", action.GetType().FullName);
                    // ActionBuilder looks for a bare file name in the program folder, so an assembly
                    // elsewhere (an add-on) is written with its path.
                    string assembly = action.GetType().Assembly.Location;
                    bool inProgramFolder = string.Equals(Path.GetDirectoryName(assembly),
                        Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase);
                    Append(step, "ServerName", inProgramFolder ? Path.GetFileName(assembly) : assembly);
                    foreach (RuntimeParameter parameter in action.BuiltInParameters)
                    {
                        XmlElement p = Append(step, "Parameter", parameter.Value == null ? string.Empty : XmlCoder.Encode(parameter.Value.ToString()));
                        p.SetAttribute("Name", parameter.Name);
                        if (!parameter.IsConstant)
                            p.SetAttribute("Direction", parameter.ParameterDirection.ToString());
                        if (parameter.HasKeyword)
                            p.SetAttribute("KeywordType", parameter.KeyWord);
                    }
                }
            }
            doc.Save(file);
        }

        private static XmlElement Append(XmlElement parent, string name, string text)
        {
            XmlElement element = (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
            if (text != null)
                element.InnerText = text;
            return element;
        }
    }
}
