/*
 * Loads the assemblies named in Initialize from a root directory. Get<T> then resolves T to a
 * concrete class in those assemblies that is assignable to it and creates one instance with
 * Activator. That instance is cached per requested type. All state is static and shared, and
 * Initialize must run before any Get call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;

namespace Ixrano.Sdp
{
    public class FactoryManager
    {
        private static string _rootDirectory;
        static TraceSource ts = new TraceSource("FactoryManagerTracer", SourceLevels.Verbose);

        private static Dictionary<string, Assembly> _assemblies = new Dictionary<string, Assembly>();
        private static Dictionary<Type, object> _factories = new Dictionary<Type, object>();
        /// <summary>
        /// Only the first call with a non-null root takes effect; later calls are ignored. The root
        /// is stored before loading, so if a load throws, the manager already reports itself
        /// initialized.
        /// </summary>
        public static void Initialize(string rootDirectory, string[] components)
        {
            if (null == _rootDirectory)
            {
                _rootDirectory = rootDirectory;
                LoadAssemblies(components);
            }
        }

        public static bool IsInitialized
        {
            get { return null != _rootDirectory; }
        }

        public static T Get<T>()
        {
            if (null == _rootDirectory) throw new Exception("FactoryManager is not initialized");

            Type needed = typeof(T);
            
            // Repeated Get<T> calls for the same T return the same instance.
            if (_factories.ContainsKey(needed))
                return (T)_factories[needed];

            // If no implementation is found this throws, and nothing is cached for that type.
            Type impl = FindImplementationOf(needed);
            _factories[needed] = Activator.CreateInstance(impl);

            if (_factories[needed] != null)
            {
                ts.TraceInformation("Created factory of type: " + typeof(T).ToString());
            }

            return (T)_factories[needed];
        }

        private static void LoadAssemblies(string[] componentNames)
        {
            for (int i = 0; i < componentNames.Length; i++)
            {
                LoadAssembly(componentNames[i]);
            }
        }

        private static void LoadAssembly(string name)
        {
            ts.TraceInformation("RootDirectory: " + _rootDirectory);
            ts.TraceInformation("Trying to load Assembly: " + name + ".dll");

            // Paths are joined with a backslash; for example, root "C:\app" and component "Core"
            // give "C:\app\Core.dll". If LoadFrom throws, the components after it are not loaded.
            Assembly A = Assembly.LoadFrom(_rootDirectory + "\\" + name + ".dll");
            _assemblies[A.FullName] = A;

            ts.TraceInformation("Loaded Assembly: " + name + ".dll");
        }

        private static Type FindImplementationOf(Type type)
        {
            // The first match in enumeration order is returned, and any other implementations are
            // ignored.
            foreach (Assembly assembly in _assemblies.Values)
            {
                Type[] types = assembly.GetTypes();

                for (int i = 0; i < types.Length; i++)
                {
                    Type current = types[i];

                    // The interface itself and abstract types are skipped: they cannot be created.
                    if (type.IsAssignableFrom(current) && !current.IsInterface && !current.IsAbstract)
                    {
                        ts.TraceInformation("Found implementation of interface " + type.FullName + " in assembly ");

                        ts.TraceInformation("Assembly found: " + assembly.FullName);
                        return current;
                    }
                }
            }

            // Reached when no loaded assembly has a concrete type assignable to the request,
            // including when no assemblies were loaded.
            throw new Exception("Failed to find implementation of: " + type.ToString());
        }

    }
}
