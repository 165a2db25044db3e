using System;

namespace TeldaTor.DataObjects.tools.workbench.classgeneration.codegen
{
    /// <summary> A property of a class to be generated; holds the mapping kinds a property can have.</summary>
    public abstract class GenProperty : GenBase
    {
        public const int ACTION_NONE = 0;
        public const int ACTION_BASIC_FIELD = 1;
        public const int ACTION_REFERENCE_FIELD = 2;
        public const int ACTION_RELATION_FIELD = ACTION_REFERENCE_FIELD;
        public const int ACTION_COLLECTION_FIELD = 3;
        public const int ACTION_LIST_FIELD = 4;
        public const int ACTION_ARRAY_FIELD = 5;
        public const int ACTION_MAP_FIELD = 6;

        protected internal String name;
        protected internal int action = ACTION_NONE;

        public virtual String getName()
        {
            return name;
        }

        public virtual int getAction()
        {
            return action;
        }
    }
}
