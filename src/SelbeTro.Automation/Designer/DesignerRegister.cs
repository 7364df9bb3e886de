using System;
using System.Collections.Generic;
using System.IO;

namespace SelbeTro.Automation.Designer
{
    /// <summary>
    /// Keeps the registered action designers. Register() registers those listed in the
    /// configuration file (designers.config in the program folder): one item a line,
    /// "action type, assembly | designer type, assembly [| helper type, assembly]"; lines starting
    /// with '#' are comments.
    /// </summary>
    public class DesignerRegister
    {
        public const string CONFIG_FILE = "designers.config";

        private static readonly List<DesignerRegisterItem> _items = new List<DesignerRegisterItem>();

        public static string ConfigFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_FILE); }
        }

        /// <summary>
        /// The registered items, sorted by the action type's name.
        /// </summary>
        public static DesignerRegisterItem[] Items
        {
            get
            {
                List<DesignerRegisterItem> items = new List<DesignerRegisterItem>(_items);
                items.Sort(new DesignerRegisterItemByNameSort());
                return items.ToArray();
            }
        }

        public static DesignerRegisterItem GetItem(Type actionType)
        {
            return _items.Find(i => i.ActionType == actionType);
        }

        /// <summary>
        /// Registers the items; an item whose action type is registered already replaces it.
        /// </summary>
        public static void Register(DesignerRegisterItem[] items)
        {
            if (items == null)
                return;
            foreach (DesignerRegisterItem item in items)
            {
                _items.RemoveAll(i => i.ActionType == item.ActionType);
                _items.Add(item);
            }
        }

        public static void Register()
        {
            if (!File.Exists(ConfigFile))
                return;
            List<DesignerRegisterItem> items = new List<DesignerRegisterItem>();
            foreach (string line in File.ReadAllLines(ConfigFile))
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                    continue;
                try
                {
                    string[] types = line.Split('|');
                    items.Add(new DesignerRegisterItem(LoadType(types[0]), LoadType(types[1]), types.Length > 2 ? LoadType(types[2]) : null));
                }
                catch (Exception ex)
                {
                    throw new DesignerRegisterException("bad item in " + CONFIG_FILE + ": " + line, ex);
                }
            }
            Register(items.ToArray());
        }

        /// <summary>
        /// Adds the items to the configuration file, so that Register() registers them at the
        /// next start.
        /// </summary>
        public static void AppendToConfig(DesignerRegisterItem[] items)
        {
            foreach (DesignerRegisterItem item in items)
                File.AppendAllText(ConfigFile, Entry(item.ActionType) + " | " + Entry(item.DesignerType)
                    + (item.HelperType != null ? " | " + Entry(item.HelperType) : string.Empty) + Environment.NewLine);
        }

        private static string Entry(Type type)
        {
            return type.FullName + ", " + type.Assembly.Location;
        }

        private static Type LoadType(string entry)
        {
            int comma = entry.IndexOf(',');
            return ActionBuilder.LoadAssembly(entry.Substring(comma + 1).Trim()).GetType(entry.Substring(0, comma).Trim(), true);
        }
    }
}
