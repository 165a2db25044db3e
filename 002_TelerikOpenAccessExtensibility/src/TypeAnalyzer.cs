/*
 * Records which assemblies a type lookup mentions without loading any of them. Each GetAssembly
 * and ReferenceAssembly call, and each assembly-qualified GetType call, adds the assembly name to
 * the list exposed through AssemblyNames. Every lookup answers with the string type or its
 * assembly, whatever was asked, so the list is the only result of interest.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel.Design;

namespace Telerik.OpenAccess.Extensibility
{
	internal class TypeAnalyzer : ITypeResolutionService
	{
		private List<AssemblyName> assemblyNames;

		public TypeAnalyzer()
		{
			assemblyNames = new List<AssemblyName>();
		}

		public List<AssemblyName> AssemblyNames
		{
			get
			{
				return assemblyNames;
			}
		}

		public Assembly GetAssembly(AssemblyName assemblyName)
		{
			return GetAssembly(assemblyName, true);
		}
		public Assembly GetAssembly(AssemblyName assemblyName, bool throwOnError)
		{
			// AssemblyName does not override Equals, so Contains compares by reference; two
			// separate instances describing the same assembly are both added.
			if (!assemblyNames.Contains(assemblyName))
				assemblyNames.Add(assemblyName);

			return typeof(string).Assembly;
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
				if (!assemblyNames.Contains(assemblyName))
					assemblyNames.Add(assemblyName);
			}
			return typeof(string);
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
