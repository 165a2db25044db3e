/*
 * Loads selected assemblies from resources embedded in this assembly when normal probing fails.
 * RegisterAssemblyLoader records the resource prefix and hooks AppDomain.AssemblyResolve. On the
 * first resolve, the handler fills a map from full assembly display names to resource file names.
 * It then looks up each requested name and lets ResolveAssembly load and cache the matching
 * resource. Names not in the map resolve to null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

namespace Telerik.OpenAccess.Profiler
{
	public class AssemblyResolveFromEmbeddedResource
	{
		private static Dictionary<string, Assembly> resolverCache;
		private static Dictionary<string, string> resourceNameCache;
		private static string resourcePrefix;

		public static void RegisterAssemblyLoader(string resourcePrefix)
		{
			// The prefix must be set before any resolve, because it forms every resource name read
			// later.
			AssemblyResolveFromEmbeddedResource.resourcePrefix = resourcePrefix;

			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
		}

		public static void DeregisterAssemblyLoader()
		{
			// Removing a new delegate for the same static method detaches the earlier one, since
			// delegate equality compares target and method.
			AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);
		}

		private static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			string assemblyName = args.Name;
			// Both maps are filled together on the first request, so resolverCache exists whenever
			// ResolveAssembly runs.
			if (resourceNameCache == null)
			{
				resourceNameCache = new Dictionary<string, string>(30);
				resolverCache = new Dictionary<string, Assembly>(30);

				string[] telerikWpf = new string[] {
					"Telerik.Windows.Controls.Chart",
                    "Telerik.Windows.Controls.Charting",
					"Telerik.Windows.Controls",
					"Telerik.Windows.Controls.GridView",
					"Telerik.Windows.Controls.Input",
					"Telerik.Windows.Controls.Navigation",
                    "Telerik.Windows.Data"
				};

                string telerikWpfSuffix = ", Version=2011.3.1109.35, Culture=neutral, PublicKeyToken=5803cfa389c90ce7";

				foreach (string wpfAssembly in telerikWpf)
				{
					RegisterAssembly(wpfAssembly + telerikWpfSuffix, wpfAssembly + ".dll");
				}

                string[] external = new string[] {
					"Laan.SQL.Formatter",
                    "Laan.SQL.Parser"
				};

				string externalSuffix = ", Version=1.0.0.0, Culture=neutral, PublicKeyToken=38381f803377176d";

				foreach (string externalAssembly in external)
				{
					RegisterAssembly(externalAssembly + externalSuffix, externalAssembly + ".dll");
				}

				string[] binaries = new string[] {
					"Telerik.OpenAccess",
					"Telerik.OpenAccess.35.Extensions",
					"Telerik.OpenAccess.Runtime",
                    "Telerik.OpenAccess.ProfilerClient",
                    "Telerik.OpenAccess.ProfilerDataAdapter"
				};

                string binarySuffix = ", Version=2015.2.624.1, Culture=neutral, PublicKeyToken=7ce17eeaf1d59342";

				foreach (string binary in binaries)
				{
					RegisterAssembly(binary + binarySuffix, binary + ".dll");
				}
			}

			string resourceName;
			// Only an exact match on the full display name, including version, culture and public
			// key token, is handled; a request for any other version gets null.
			if (resourceNameCache.TryGetValue(assemblyName, out resourceName))
			{
				return ResolveAssembly(resourceName);
			}

			return null;
		}

		private static void RegisterAssembly(string key, string resource)
		{
			resourceNameCache[key] = resource;
		}

		private static Assembly ResolveAssembly(string key)
		{
			Assembly assembly;
			// A first lookup without the lock returns assemblies that are already loaded. The
			// second lookup, inside the lock, keeps two threads from both loading the same
			// resource.
			if (resolverCache.TryGetValue(key, out assembly))
			{
				return assembly;
			}

			lock (resolverCache)
			{
				if (resolverCache.TryGetValue(key, out assembly))
				{
					return assembly;
				}

				try
				{
					// Resource names are the prefix, a dot and the file name. With prefix Res and
					// key X.dll, the stream read is Res.X.dll.
					string assemblyName = resourcePrefix + "." + key;
					Assembly resolverAssembly = typeof(AssemblyResolveFromEmbeddedResource).Assembly;

					Stream stream = resolverAssembly.GetManifestResourceStream(assemblyName);

					byte[] assemblyData = new byte[stream.Length];
					stream.Read(assemblyData, 0, assemblyData.Length);

					// The assembly is loaded from the byte array rather than from a file path.
					Assembly containedAssembly = Assembly.Load(assemblyData);
					resolverCache[key] = containedAssembly;
					return containedAssembly;
				}
				catch
				{
				}
				// Any failure, such as a missing resource, yields null and caches nothing, so a
				// later request tries again.
				return null;
			}
		}
	}
}
