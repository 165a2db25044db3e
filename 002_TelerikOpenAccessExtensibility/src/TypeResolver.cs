/*
 * Resolves type names and assemblies by loading assemblies on demand and caching them.
 * ReferenceAssembly builds a list of preferred assembly names. GetAssembly answers from the cache,
 * otherwise loads by matching the simple name against that list and caches the result. GetType
 * tries the assembly named in the type string, then each referenced assembly in order, then
 * Type.GetType.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace Telerik.OpenAccess.Extensibility
{
	internal class TypeResolver : ITypeResolutionService
	{
		private List<AssemblyName> assemblyNames;
		private AssemblyCache assemblyCache;

		public List<AssemblyName> AssemblyNames
		{
			get
			{
				return assemblyNames;
			}
		}

		public TypeResolver()
		{
			assemblyNames = new List<AssemblyName>();
			assemblyCache = new AssemblyCache();
		}

		public Assembly GetAssembly(AssemblyName assemblyName)
		{
			return GetAssembly(assemblyName, true);
		}
		public Assembly GetAssembly(AssemblyName assemblyName, bool throwOnError)
		{
			// A cached assembly is returned without touching the reference list, so a later
			// ReferenceAssembly call does not change an already cached result.
			if (assemblyCache.Contains(assemblyName))
				return assemblyCache[assemblyName];

			try
			{
				Assembly assembly = LoadAssembly(assemblyName);
				assemblyCache[assemblyName] = assembly;
				return assembly;
			}
			catch (Exception)
			{
				// A load failure is rethrown only when throwOnError is true; otherwise null is
				// returned and nothing is cached, so the next call tries the load again.
				if (throwOnError)
					throw;
				return null;
			}
		}

		/// <summary>
		/// A referenced name wins over the requested one when the simple names match: asking for
		/// "Asm, Version=1.0" loads whatever full name was passed to ReferenceAssembly, and the
		/// first match in list order is used.
		/// </summary>
		private Assembly LoadAssembly(AssemblyName assemblyName)
		{
			foreach (AssemblyName asm in assemblyNames)
				if (asm.Name == assemblyName.Name)
					return Assembly.Load(asm);
			return Assembly.Load(assemblyName);
		}

		public Type GetType(string typeName)		
		{
			return GetType(typeName, true);	
		}
		public Type GetType(string typeName, bool throwOnError)
		{
			return GetType(typeName, throwOnError, false);	
		}
		public Type GetType(string typeName, bool throwOnError, bool ignoreCase)
		{
			int commaIndex = typeName.IndexOf(',');
			
			if (commaIndex > 0)
			{
				string assemblyFullName = typeName.Substring(commaIndex + 1);
				
				AssemblyName assemblyName = new AssemblyName(assemblyFullName);
				// throwOnError is false here, so a named assembly that cannot be loaded falls
				// through to the broader searches below instead of throwing.
				Assembly assembly = GetAssembly(assemblyName, false);

				// The assembly part is cut off whether or not the load worked, so "Ns.T, Asm"
				// becomes "Ns.T" for the searches that follow.
				typeName = typeName.Remove(commaIndex);
				if (null != assembly)
				{
					Type type = assembly.GetType(typeName, false, ignoreCase);
					if (null != type)
						return type;
				}
			}

			// Each referenced assembly is tried in list order and the first one defining the type
			// wins; references that fail to load are skipped.
			foreach (AssemblyName asmn in assemblyNames)
			{
				Assembly assembly = GetAssembly(asmn, false);
				if (null != assembly)
				{
					Type type = assembly.GetType(typeName, false, ignoreCase);
					if (null != type)
						return type;
				}
			}
			// Type.GetType with the trimmed name searches this assembly and the core library, and
			// only at this step does throwOnError choose between an exception and null.
			return Type.GetType(typeName, throwOnError, ignoreCase);
		}

		public void ReferenceAssembly(AssemblyName assemblyName)
		{
			if (!assemblyNames.Contains(assemblyName))
				assemblyNames.Add(assemblyName);
		}

		public string GetPathOfAssembly(AssemblyName assemblyName)
		{
			return assemblyName.CodeBase;
		}
	}
}
