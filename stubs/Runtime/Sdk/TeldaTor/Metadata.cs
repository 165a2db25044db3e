// Stands in for the older metadata core's compiled metadata (TeldaTor.metadata: ModelMetaData,
// ClassMetaData, FieldMetaData, FetchGroup, MDStaticUtils): holders of the compiled classes, their
// fields, fetch groups, store mapping and errors, written from the callers.
using System.Collections;
using System.Collections.Generic;

namespace TeldaTor.metadata
{
	/// <summary>
	/// Errors collected while compiling: the first one is the one rethrown.
	/// </summary>
	public abstract class MetaDataErrors
	{
		protected readonly ArrayList errors = new ArrayList();

		public virtual void addError(ExceptionWrapper e, bool quiet)
		{
			errors.Add(e);
		}

		public virtual bool hasError()
		{
			return errors.Count > 0;
		}

		public virtual ExceptionWrapper getError()
		{
			return errors.Count > 0 ? (ExceptionWrapper)errors[0] : null;
		}

		public virtual bool hasErrors()
		{
			return getFirstError() != null;
		}

		public virtual ExceptionWrapper getFirstError()
		{
			if (hasError())
				return getError();
			foreach (MetaDataErrors child in Children())
			{
				ExceptionWrapper e = child.getFirstError();
				if (e != null)
					return e;
			}
			return null;
		}

		/// <summary>
		/// This item's errors followed by those of its children.
		/// </summary>
		public virtual IList GetErrors()
		{
			ArrayList all = new ArrayList(errors);
			foreach (MetaDataErrors child in Children())
				all.AddRange(child.GetErrors());
			return all;
		}

		protected abstract IEnumerable Children();
	}

	public class ModelMetaData : MetaDataErrors
	{
		public ClassMetaData[] classes = new ClassMetaData[0];
		private readonly ArrayList warnings = new ArrayList();

		public virtual ClassMetaData getClassMetaData(string qname)
		{
			foreach (ClassMetaData c in classes)
				if (c.qname == qname)
					return c;
			return null;
		}

		public virtual IList getWarnings()
		{
			return warnings;
		}

		protected override IEnumerable Children()
		{
			return classes;
		}
	}

	public class ClassMetaData : MetaDataErrors
	{
		public string qname;
		public string shortName;
		public FieldMetaData[] fields = new FieldMetaData[0];
		public Dictionary<string, FetchGroup> fGroups = new Dictionary<string, FetchGroup>();
		/// <summary>The store's mapping of the class (a relational class for a relational store).</summary>
		public object storeClass;
		public string classIdString;
		public bool structType;
		/// <summary>The persistent superclass, null for a root class.</summary>
		public ClassMetaData pcSuperMetaData;

		public ClassMetaData(string qname)
		{
			this.qname = qname;
			this.shortName = qname.Substring(qname.LastIndexOf('.') + 1);
		}

		public string Name
		{
			get { return shortName; }
		}

		public virtual FieldMetaData getFieldMetaData(string name)
		{
			foreach (FieldMetaData f in fields)
				if (f.name == name)
					return f;
			return null;
		}

		protected override IEnumerable Children()
		{
			return fields;
		}
	}

	public class FieldMetaData : MetaDataErrors
	{
		public const string NO_FIELD_TEXT = "(none)";

		public string name;
		public ClassMetaData classMetaData;
		/// <summary>The store's mapping of the field (a relational field for a relational store).</summary>
		public object storeField;
		public FieldMetaData inverseFieldMetaData;
		public FieldMetaData[] embeddedFmds = new FieldMetaData[0];
		/// <summary>Type code of the elements of a collection, array or map value.</summary>
		public int componentTypeCode;
		/// <summary>MdStatics.CATEGORY_* of the field.</summary>
		public int category;
		/// <summary>Class of a reference field, of a struct field, or of the values of a collection or map.</summary>
		public ClassMetaData typeMetaData;
		/// <summary>Class of the keys of a map.</summary>
		public ClassMetaData keyTypeMetaData;
		/// <summary>True for a field of a struct type, which is embedded in its owner.</summary>
		public bool embedded;

		public FieldMetaData(ClassMetaData classMetaData, string name)
		{
			this.classMetaData = classMetaData;
			this.name = name;
		}

		public virtual int getComponentTypeCode()
		{
			return componentTypeCode;
		}

		public virtual FieldMetaData findEmbeddedFmd(string name)
		{
			foreach (FieldMetaData f in embeddedFmds)
				if (f.name == name)
					return f;
			return null;
		}

		protected override IEnumerable Children()
		{
			return embeddedFmds;
		}
	}

	/// <summary>
	/// A named fetch group of a compiled class and its fields.
	/// </summary>
	public class FetchGroup
	{
		public const string DFG_NAME = "default";

		public ClassMetaData classMetaData;
		public string name;
		public object[] fields;
		public bool userDefined;

		public FetchGroup(ClassMetaData classMetaData, string name, object[] fields, bool userDefined)
		{
			this.classMetaData = classMetaData;
			this.name = name;
			this.fields = fields;
			this.userDefined = userDefined;
		}
	}

	public abstract partial class MDStaticUtils
	{
		public const int PERSISTENT = MdStatics.PM_PERSISTENT;

		public static string toPersistenceModifierString(int pm)
		{
			switch (pm)
			{
				case MdStatics.PM_PERSISTENT:
					return MDStatics.DOM_PERSISTENT;
				case MdStatics.PM_TRANSACTIONAL:
					return MDStatics.DOM_TRANSACTIONAL;
				case MdStatics.PM_NONE:
					return MDStatics.DOM_NONE;
			}
			throw TeldaTor.common.BindingSupportImpl.getInstance().internally("Bad persistence-modifier code: " + pm).Throw();
		}

		private static readonly string[] CATEGORY_NAMES = { "unknown", "version", "datastore pk", "class id", "basic", "reference", "polymorphic reference", "collection", "array", "map", "transactional", "not persistent", "externalized", "stream" };

		public static string toCategoryString(int category)
		{
			return category >= 0 && category < CATEGORY_NAMES.Length ? CATEGORY_NAMES[category] : category.ToString();
		}
	}
}
