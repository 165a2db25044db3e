// Stand-in for the VS DSL modeling framework: validation (controller, context, the
// ValidationState/ValidationMethod attributes, messages and observers).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace Microsoft.VisualStudio.Modeling.Validation
{
	[Flags]
	public enum ValidationCategories
	{
		None = 0,
		Open = 1,
		Save = 2,
		Menu = 4,
		Custom = 8,
		Load = 16
	}

	public enum ValidationState { Enabled, Disabled, Inherited }
	public enum ViolationType { Error, Warning, Message }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class ValidationStateAttribute : Attribute
	{
		public ValidationStateAttribute(ValidationState state) { this.State = state; }
		public ValidationState State { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ValidationMethodAttribute : Attribute
	{
		public ValidationMethodAttribute(ValidationCategories categories) { this.Categories = categories; }
		public ValidationCategories Categories { get; private set; }
	}

	public class ValidationMessage
	{
		public ValidationMessage(string code, string description, ViolationType type, params ModelElement[] elements)
		{
			this.Code = code;
			this.Description = description;
			this.Type = type;
			this.Elements = elements ?? new ModelElement[0];
		}

		public string Code { get; private set; }
		public string Description { get; private set; }
		public ViolationType Type { get; private set; }
		public IList<ModelElement> Elements { get; private set; }
		public string File { get; set; }
		public int Line { get; set; }
		public int Column { get; set; }
		public string HelpKeyword { get; set; }
		public override string ToString() { return this.Description; }
	}

	public class ValidationMessageObserver
	{
		protected virtual void OnValidationMessageAdded(ValidationMessage addedMessage) { }
		internal void Added(ValidationMessage m) { this.OnValidationMessageAdded(m); }
	}

	public class ValidationContext
	{
		private readonly List<ValidationMessage> messages = new List<ValidationMessage>();

		/// <summary>
		/// The constructor ignores both arguments, so this context keeps neither the categories nor
		/// the subjects. The framework's ValidationContext stores them and exposes them as
		/// Categories and ValidationSubjects.
		/// </summary>
		public ValidationContext(ValidationCategories categories, IEnumerable<ModelElement> subjects)
		{
		}

		public IList<ValidationMessage> CurrentViolations { get { return this.messages; } }
		internal ValidationController Controller { get; set; }

		public ValidationMessage LogError(string description, string code, params ModelElement[] elements) { return this.LogMessage(new ValidationMessage(code, description, ViolationType.Error, elements)); }
		public ValidationMessage LogWarning(string description, string code, params ModelElement[] elements) { return this.LogMessage(new ValidationMessage(code, description, ViolationType.Warning, elements)); }
		public ValidationMessage LogMessage(string description, string code, params ModelElement[] elements) { return this.LogMessage(new ValidationMessage(code, description, ViolationType.Message, elements)); }

		public ValidationMessage LogMessage(ValidationMessage message)
		{
			this.messages.Add(message);
			if (this.Controller != null)
			{
				this.Controller.Add(message);
			}
			return message;
		}
	}

	/// <summary>Runs the [ValidationMethod] methods of the elements (classes marked
	/// [ValidationState(Enabled)]) for the asked categories and keeps their messages.</summary>
	public class ValidationController
	{
		private readonly List<ValidationMessage> messages = new List<ValidationMessage>();
		private readonly List<ValidationMessageObserver> observers = new List<ValidationMessageObserver>();

		public ValidationController() { }

		public IList<ValidationMessage> ErrorMessages { get { return this.messages.Where(m => m.Type == ViolationType.Error).ToList().AsReadOnly(); } }

		public void AddObserver(ValidationMessageObserver observer) { this.observers.Add(observer); }
		public void RemoveObserver(ValidationMessageObserver observer) { this.observers.Remove(observer); }
		public virtual void ClearMessages() { this.messages.Clear(); }

		internal void Add(ValidationMessage message)
		{
			this.messages.Add(message);
			foreach (ValidationMessageObserver o in this.observers.ToList())
			{
				o.Added(message);
			}
		}

		public bool Validate(Partition partition, ValidationCategories categories)
		{
			return this.Validate(partition.ElementDirectory.AllElements, categories);
		}

		public bool Validate(Store store, ValidationCategories categories)
		{
			return this.Validate(store.ElementDirectory.AllElements, categories);
		}

		public bool Validate(ModelElement element, ValidationCategories categories)
		{
			return this.Validate(new[] { element }, categories);
		}

		public virtual bool Validate(IEnumerable<ModelElement> subjects, ValidationCategories categories)
		{
			List<ModelElement> list = subjects.ToList();
			ValidationContext context = new ValidationContext(categories, list);
			context.Controller = this;
			foreach (ModelElement e in list.Where(e => !e.IsDeleted))
			{
				foreach (MethodInfo m in Methods(e.GetType()))
				{
					foreach (ValidationMethodAttribute a in m.GetCustomAttributes(typeof(ValidationMethodAttribute), true))
					{
						if ((a.Categories & categories) != 0)
						{
							m.Invoke(e, new object[] { context });
							break;
						}
					}
				}
			}
			return !context.CurrentViolations.Any(v => v.Type == ViolationType.Error);
		}

		private static IEnumerable<MethodInfo> Methods(Type type)
		{
			List<MethodInfo> result = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(ModelElement); t = t.BaseType)
			{
				ValidationStateAttribute s = (ValidationStateAttribute)Attribute.GetCustomAttribute(t, typeof(ValidationStateAttribute), false);
				if (s != null && s.State == ValidationState.Disabled)
				{
					continue;
				}
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && ps[0].ParameterType == typeof(ValidationContext) && m.IsDefined(typeof(ValidationMethodAttribute), false)
						&& (m.GetBaseDefinition() == m || !result.Any(r => r.GetBaseDefinition() == m.GetBaseDefinition())))
					{
						result.Add(m);
					}
				}
			}
			return result;
		}
	}
}
