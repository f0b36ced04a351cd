using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Velneto.RISr2.Lib
{
    /// <summary>
    /// Finds the classes of the application that implement an interface and makes them by id (the
    /// class's full name).
    /// </summary>
    public abstract class BaseFactory
    {
        private readonly Type mInterfaceType;

        protected BaseFactory(Type interfaceType)
        {
            mInterfaceType = interfaceType;
        }

        /// <summary>
        /// The ids of the concrete classes with a parameterless constructor that implement the type,
        /// in the loaded assemblies.
        /// </summary>
        public List<string> GetObjectsIds()
        {
            return FindTypes().Select(t => t.FullName).Distinct().ToList();
        }

        /// <summary>
        /// Makes a new object of the class named by id; null when no such class is found.
        /// </summary>
        public object getObject(string id)
        {
            Type type = FindTypes().FirstOrDefault(t => t.FullName == id);
            return type == null ? null : Activator.CreateInstance(type, true);
        }

        private IEnumerable<Type> FindTypes()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic)
                    continue;
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }
                foreach (Type t in types)
                {
                    if (t.IsClass && !t.IsAbstract && mInterfaceType.IsAssignableFrom(t)
                        && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                        yield return t;
                }
            }
        }
    }
}
