/*
 * Keeps one shared helper, created on first use, that maps Entity Framework access modifier
 * strings to OpenAccess type access modifiers and builds backing field names from property names.
 */
using System.Collections.Generic;

using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.EFConverter.Engine
{
    public class OAUtility : IOAUtility
    {
        private static IOAUtility instance;
        private readonly Dictionary<string, TypeAccessModifier> typeAccessModifierMapping;

        /// <summary>
        /// The getter builds the instance on first use. The setter replaces it, and setting null
        /// makes the next get build a fresh one.
        /// </summary>
        public static IOAUtility Instance
        {
            get 
            {
                if (instance == null)
                {
                    instance = new OAUtility();
                }

                return instance; 
            }
            set
            {
                instance = value;
            }
        }

        private OAUtility()
        {
            // init dict here
            this.typeAccessModifierMapping = new Dictionary<string, TypeAccessModifier>()
            {
                { "Public", TypeAccessModifier.Public },
                { "Internal", TypeAccessModifier.Internal }
            };
        }
        
        /// <summary>
        /// The lookup needs an exact, case-sensitive match: only "Public" and "Internal" map, so
        /// "Private" or "public" return Public. A null argument makes ContainsKey throw.
        /// </summary>
        public TypeAccessModifier ConvertToTypeAccessModifier(string accessModifier)
        {
            if (this.typeAccessModifierMapping.ContainsKey(accessModifier))
            {
                return this.typeAccessModifierMapping[accessModifier];
            }
            else
            {
                return TypeAccessModifier.Public;
            }
        }


        /// <summary>
        /// Adds an underscore prefix, so "Orders" becomes "_Orders".
        /// </summary>
        public string GetOAFieldName(string propertyName)
        {
            return "_" + propertyName;
        }
    }
}
