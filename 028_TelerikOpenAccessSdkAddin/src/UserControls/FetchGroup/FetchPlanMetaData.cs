using System;
using System.Collections;
using MD = TeldaTor.metadata;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.FetchGroup
{
    /// <summary>
    /// A compiled persistent class as the fetch plan browser shows it: its name, its persistent
    /// base class and its fields.
    /// </summary>
    internal class ClassMetaData
    {
        private readonly MD.ClassMetaData md;
        private ClassMetaData baseType;
        private FieldMetaData[] fields;

        internal ClassMetaData(MD.ClassMetaData md)
        {
            this.md = md;
        }

        public string Name
        {
            get { return md.shortName; }
        }

        public ClassMetaData BaseType
        {
            get { return baseType; }
        }

        public FieldMetaData[] GetFields()
        {
            return fields;
        }

        public override string ToString()
        {
            return Name;
        }

        internal void Resolve(IDictionary map)
        {
            if (md.pcSuperMetaData != null)
                baseType = (ClassMetaData)map[md.pcSuperMetaData];
            fields = new FieldMetaData[md.fields.Length];
            for (int i = 0; i < fields.Length; i++)
                fields[i] = new FieldMetaData(md.fields[i], this, map);
        }
    }

    /// <summary>
    /// A field of a compiled class: which class it references, or for a map which classes its keys
    /// and values are.
    /// </summary>
    internal class FieldMetaData
    {
        private readonly MD.FieldMetaData md;
        private readonly ClassMetaData declaringType;
        private readonly ClassMetaData typeMetaData;
        private readonly ClassMetaData keyTypeMetaData;

        internal FieldMetaData(MD.FieldMetaData md, ClassMetaData declaringType, IDictionary map)
        {
            this.md = md;
            this.declaringType = declaringType;
            if (md.typeMetaData != null)
                typeMetaData = (ClassMetaData)map[md.typeMetaData];
            if (md.keyTypeMetaData != null)
                keyTypeMetaData = (ClassMetaData)map[md.keyTypeMetaData];
        }

        public string Name
        {
            get { return md.name; }
        }

        public ClassMetaData DeclaringType
        {
            get { return declaringType; }
        }

        private bool IsMap
        {
            get { return md.category == MD.MdStatics.CATEGORY_MAP; }
        }

        /// <summary>A struct field: embedded in its owner, so never fetched on its own.</summary>
        public bool IsStructRef
        {
            get { return md.embedded; }
        }

        /// <summary>A reference, or a collection or array of a persistent class.</summary>
        public bool IsReferenceType
        {
            get { return !IsMap && !md.embedded && typeMetaData != null; }
        }

        public ClassMetaData ReferenceType
        {
            get { return IsReferenceType ? typeMetaData : null; }
        }

        public bool IsMapKeyRef
        {
            get { return IsMap && keyTypeMetaData != null; }
        }

        public bool IsMapValueRef
        {
            get { return IsMap && typeMetaData != null; }
        }

        public ClassMetaData KeyTypeMetaData
        {
            get { return IsMap ? keyTypeMetaData : null; }
        }

        public ClassMetaData ValueTypeMetaData
        {
            get { return IsMap ? typeMetaData : null; }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A fetch group of a class and its entries.
    /// </summary>
    internal class FetchGroupMetaData
    {
        private readonly ClassMetaData classMetaData;
        private readonly MD.FetchGroup fetchGroup;

        public FetchGroupMetaData(ClassMetaData classMetaData, MD.FetchGroup fetchGroup)
        {
            this.classMetaData = classMetaData;
            this.fetchGroup = fetchGroup;
        }

        public string Name
        {
            get { return fetchGroup.name; }
        }

        public FetchFieldMetaData[] GetEntries()
        {
            ArrayList entries = new ArrayList();
            if (fetchGroup.fields != null)
                foreach (object o in fetchGroup.fields)
                    if (o is MD.FetchGroupField)
                        entries.Add(new FetchFieldMetaData((MD.FetchGroupField)o));
            return (FetchFieldMetaData[])entries.ToArray(typeof(FetchFieldMetaData));
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// An entry of a fetch group: the field, the groups fetched next behind it and how deep.
    /// </summary>
    internal class FetchFieldMetaData
    {
        private readonly MD.FetchGroupField entry;

        internal FetchFieldMetaData(MD.FetchGroupField entry)
        {
            this.entry = entry;
        }

        public string Name
        {
            get { return entry.fmd != null ? entry.fmd.name : null; }
        }

        public string[] GetNextFGroupNames()
        {
            return entry.nextFetchGroups;
        }

        public string[] GetNextKeyFGroupNames()
        {
            return entry.nextKeyFetchGroups;
        }

        public int GetRecDepth()
        {
            return entry.depth;
        }
    }

    /// <summary>
    /// Turns the compiled model into the classes the fetch plan browser lists.
    /// </summary>
    internal static class ModelHelper
    {
        public static ClassMetaData[] GetModelMetaData(MD.ModelMetaData model)
        {
            Hashtable map = new Hashtable();
            ClassMetaData[] result = new ClassMetaData[model.classes.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = new ClassMetaData(model.classes[i]);
                map[model.classes[i]] = result[i];
            }
            foreach (ClassMetaData cmd in result)
                cmd.Resolve(map);
            return result;
        }
    }
}
