/*
 * Declares a translator that turns model metadata into code attributes. The two
 * SetDataAnnotationAttributes overloads return nothing and take the target CodeProperty, while the
 * GetCustomAttributes overloads, GetContextAttributes and GetSerializableAttributes hand back
 * sequences for the caller to attach. The target ProjectLanguage comes from ITranslatorBase.
 */
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.Data.Dsl;
using MetaMember = Telerik.OpenAccess.Metadata.MetaMember;

namespace Telerik.OpenAccess.CodeGeneration
{
	public interface IAttributesTranslator : ITranslatorBase
    {
        void SetDataAnnotationAttributes(MetaPrimitiveMember primitiveMember, CodeProperty codeProperty);

        void SetDataAnnotationAttributes(MetaNavigationMember navigationMember, CodeProperty codeProperty);
      
		IEnumerable<CodeAttribute> GetCustomAttributes(MetaStoredProcedure storedProcedure);

		IEnumerable<CodeAttribute> GetCustomAttributes(MetaStoredProcedureParameter storedProcedureParameter);

        IEnumerable<CodeAttribute> GetCustomAttributes(MetaPersistentType domainClass);

        /// <summary>
        /// MetaMember here is the alias declared above for Telerik.OpenAccess.Metadata.MetaMember.
        /// </summary>
        IEnumerable<CodeAttribute> GetCustomAttributes(MetaMember domainClassProperty);

		IEnumerable<CodeAttribute> GetContextAttributes(MetadataContainer container, ModelSettings modelSettings);

		IEnumerable<CodeAttribute> GetSerializableAttributes(MetaPersistentType persistentType);
    }
}
