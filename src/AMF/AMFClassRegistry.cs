using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace AMF
{
    /// <summary>
    /// Maps the class names that stand in AMF3 traits to classes. A class is written under its
    /// registered name, else its full name; a trait is read into the class registered under its
    /// name, else into a class of that full name in a registered assembly, else into an AMFObject.
    /// </summary>
    public static class AMFClassRegistry
    {
        private static readonly ConcurrentDictionary<string, Type> s_typeByName = new ConcurrentDictionary<string, Type>();
        private static readonly ConcurrentDictionary<Type, string> s_nameByType = new ConcurrentDictionary<Type, string>();
        private static readonly List<Assembly> s_assemblies = new List<Assembly>();

        public static void Register(Type type)
        {
            Register(NameOf(type), type);
        }

        public static void Register(string className, Type type)
        {
            s_typeByName[className] = type;
            s_nameByType[type] = className;
        }

        /// <summary>
        /// Every class of the assembly is found by its full name.
        /// </summary>
        public static void RegisterAssembly(Assembly assembly)
        {
            lock (s_assemblies)
            {
                if (!s_assemblies.Contains(assembly))
                    s_assemblies.Add(assembly);
            }
        }

        public static string NameOf(Type type)
        {
            string name;
            if (s_nameByType.TryGetValue(type, out name))
                return name;
            return type.FullName;
        }

        /// <summary>
        /// The class for a trait's class name, or null when none is known.
        /// </summary>
        public static Type Resolve(string className)
        {
            if (string.IsNullOrEmpty(className))
                return null;

            Type type;
            if (s_typeByName.TryGetValue(className, out type))
                return type;

            lock (s_assemblies)
            {
                foreach (Assembly assembly in s_assemblies)
                {
                    type = assembly.GetType(className, false);
                    if (type != null && !type.IsAbstract && !type.IsInterface)
                    {
                        s_typeByName[className] = type;
                        return type;
                    }
                }
            }
            return null;
        }
    }
}
