/*
 * Creates action instances by type name, either from a named assembly loaded from a path or by
 * name, or by searching the assemblies already loaded into the application domain. Every failure
 * comes out as an ActionLoadFailedException.
 */
using System;
using System.IO;
using System.Reflection;

namespace SelbeTro.Automation
{
    /// <summary>
    /// Creates actions by their full type name, from a given assembly (a file relative to the
    /// program folder, or an assembly name) or from the assemblies already loaded.
    /// </summary>
    public class ActionBuilder
    {
        public static IAction Build(string typeName, string assembly)
        {
            try
            {
                // With an assembly given, GetType with true throws when the type is missing;
                // without one, the loaded-assembly search returns null instead.
                Type type = string.IsNullOrEmpty(assembly) ? FindLoadedType(typeName) : LoadAssembly(assembly.Trim()).GetType(typeName, true);
                if (type == null)
                    throw new TypeLoadException("Type not found: " + typeName);
                // Passing true lets a non-public parameterless constructor be used.
                return (IAction)Activator.CreateInstance(type, true);
            }
            catch (Exception ex)
            {
                // This also catches an InvalidCastException from a type that does not implement
                // IAction.
                throw new ActionLoadFailedException(typeName, ex.Message, ex);
            }
        }

        internal static Assembly LoadAssembly(string assembly)
        {
            // A relative name such as "MyActions" is tried as BaseDirectory\MyActions, then
            // BaseDirectory\MyActions.dll, and finally passed to Assembly.Load as an assembly
            // name.
            string path = Path.IsPathRooted(assembly) ? assembly : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assembly);
            if (File.Exists(path))
                return Assembly.LoadFrom(path);
            if (File.Exists(path + ".dll"))
                return Assembly.LoadFrom(path + ".dll");
            return Assembly.Load(assembly);
        }

        private static Type FindLoadedType(string typeName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName, false);
                if (type != null)
                    return type;
            }
            // The fallback can also resolve an assembly-qualified name that none of the loaded
            // assemblies matched.
            return Type.GetType(typeName, false);
        }
    }
}
