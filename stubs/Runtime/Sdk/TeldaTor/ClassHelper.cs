// Stands in for the older core's class lookup service (TeldaTor.util.classhelper.ClassHelper): the
// mode the tools run in and the class helper to use. The design-time helper is the tools' own
// code model helper; written from the callers.
using System;

namespace TeldaTor.util.classhelper
{
	public abstract partial class ClassHelper
	{
		public enum Mode
		{
			StandAlone,
			IDE,
			VS2005,
			Designer,
			Designtime,
			DESIGNTIME,
			WizardMode
		}

		/// <summary>The class that implements the design-time helper over the IDE's code model.</summary>
		public const string DESIGNTIME_IMPL = "Telerik.OpenAccess.Sdk.CodeModelWrapper.ClassHelperImpl";

		private static Mode mode = Mode.StandAlone;
		private static ClassHelper designtimeImpl;

		public static Mode GetHelperMode()
		{
			return mode;
		}

		/// <summary>
		/// Switches the mode and returns the previous one, for the caller to restore.
		/// </summary>
		public static Mode SetMode(Mode newMode)
		{
			Mode previous = mode;
			mode = newMode;
			return previous;
		}

		/// <summary>
		/// The design-time helper, found among the loaded assemblies; null when none is loaded.
		/// </summary>
		public static ClassHelper DesigntimeImpl
		{
			get
			{
				if (designtimeImpl == null)
				{
					foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					{
						Type t = a.GetType(DESIGNTIME_IMPL, false);
						if (t != null && typeof(ClassHelper).IsAssignableFrom(t))
						{
							designtimeImpl = (ClassHelper)Activator.CreateInstance(t);
							break;
						}
					}
				}
				return designtimeImpl;
			}
		}

		/// <summary>
		/// The helper of the current mode: in the tools, the design-time helper.
		/// </summary>
		public static ClassHelper get()
		{
			return DesigntimeImpl;
		}
	}
}
