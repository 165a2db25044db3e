/*
 * Declares a translator that turns a metadata container and method return shapes into a list of
 * code namespaces, with a settable attributes translator and generation settings.
 */
namespace Telerik.OpenAccess.CodeGeneration
{
    using System.Collections.Generic;
    using Telerik.OpenAccess.Metadata;
    using Telerik.Data.Dsl;

    public interface IEntityClassesTranslator : ITranslatorBase
    {
        List<CodeNamespace> Translate(MetadataContainer metadataContainer, IEnumerable<DomainMethodReturnShape> returnShapes);

        IAttributesTranslator AttributesTranslator { get; set; }

        CodeGenerationSettings CodeGenerationSettings { get; set; }
    }
}
