using System;
using System.Linq;

namespace Velneto.RISr2.Lib
{
    /// <summary>
    /// Finds the implementation of a service interface among the loaded assemblies and makes a named
    /// instance of it: the class's (string name) constructor gets the name, else the parameterless one runs.
    /// </summary>
    public static class RisServiceLocator
    {
        public static T Resolve<T>(string name)
        {
            Type wanted = typeof(T);
            foreach (Type t in AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } }))
            {
                if (!t.IsClass || t.IsAbstract)
                    continue;
                Type candidate = t;
                if (t.IsGenericTypeDefinition)
                {
                    if (!wanted.IsGenericType || t.GetGenericArguments().Length != wanted.GetGenericArguments().Length)
                        continue;
                    try { candidate = t.MakeGenericType(wanted.GetGenericArguments()); }
                    catch (ArgumentException) { continue; }
                }
                if (!wanted.IsAssignableFrom(candidate))
                    continue;
                return candidate.GetConstructor(new[] { typeof(string) }) != null
                    ? (T)Activator.CreateInstance(candidate, name)
                    : (T)Activator.CreateInstance(candidate);
            }
            throw new InvalidOperationException("No implementation of " + wanted.FullName + " for " + name + ".");
        }
    }
}
