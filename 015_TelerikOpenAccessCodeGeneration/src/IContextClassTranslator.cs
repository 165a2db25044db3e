/*
 * Declares a translator that produces a ContextClass from domain methods and a CodeClass for
 * fluent mapping, exposing its containers, model settings and attributes translator as settable
 * properties.
 */
namespace Telerik.OpenAccess.CodeGeneration
{
    using System.Collections.Generic;
    using Telerik.OpenAccess.Metadata;
    using Telerik.Data.Dsl;

    public interface IContextClassTranslator : ITranslatorBase
    {
        IAttributesTranslator AttributesTranslator { get; set; }

        DomainContainer DomainContainer { get; set; }

		MetadataContainer MetadataContainer { get; set; }

        ModelSettings ModelSettings { get; set; }

        ContextClass Translate(IEnumerable<DomainMethod> domainMethods);

        CodeClass GetFluentMappingCodeClass();
    }
}
