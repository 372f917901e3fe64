/*
 * Loads an assembly stored as a manifest resource in the executing assembly and serves resource
 * lookups from it. The static constructor hooks both AppDomain resolve events before loading that
 * assembly, and TriggerStaticInit exists only to force that constructor to run.
 */
using System;
using System.IO;
using System.Reflection;

namespace AssemblyLoading {
internal class EmbeddedAssemblyLoader {
	static EmbeddedAssemblyLoader() {
		// Attached before the Load below, so that load can be answered by
		// CurrentDomain_AssemblyResolve.
		AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(SetLib_ResourceResolve);
		AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

		Assembly executing_assembly = Assembly.GetExecutingAssembly();
		string assemblyName = GetResourceName(executing_assembly);
		s_defaultResourceAssembly = Assembly.Load(assemblyName);
	}
	internal static void TriggerStaticInit() { }
	static Assembly CurrentDomain_AssemblyResolve(Object sender, ResolveEventArgs args) {
		Assembly executing_assembly = Assembly.GetExecutingAssembly();
		String assemblyName = GetResourceName(executing_assembly);
		// StartsWith accepts the bare name or any full display name that begins with it.
		if (args.Name.StartsWith(assemblyName)) {
			Stream astream = executing_assembly.GetManifestResourceStream(assemblyName);
			Byte[] buffer = EmbeddedResourceReader.ReadAllBytes(97L, astream);
			return Assembly.Load(buffer);

		}
		return null;
	}
	static String GetResourceName(Assembly assembly) {

		String name = assembly.FullName;
		Int32 firstSeparator = name.IndexOf(',');
		if (0 <= firstSeparator)
			name = name.Substring(0, firstSeparator);

		name += '&';

		return name;
	}

	static Assembly SetLib_ResourceResolve(Object sender,
										   ResolveEventArgs args) {
		if (s_defaultResourceAssembly != null) {
			foreach (String resourceName in s_defaultResourceAssembly.GetManifestResourceNames()) {
				// Exact, case-sensitive match; returning null lets other handlers or the runtime
				// handle the lookup.
				if (resourceName == args.Name) {
					return s_defaultResourceAssembly;
				}
			}
			return null;
		}
		else
			return s_defaultResourceAssembly;
	}
	static readonly Assembly s_defaultResourceAssembly;
}
}
