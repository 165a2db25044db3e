// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Design.Wizard.NextStepAction (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Design.Wizard.NextStepAction
{
    public class EntityDesignerCollection
    {
    }

    public class EntityDomainModel
    {
    }

    public class Feature
    {
    }

    public enum FeatureType
    {
        ReadingSchemaFromDatabase,
    }

    public class Features
    {
    }

    public enum FrameworkPlatform
    {
        CSharp,
        VisualBasic,
    }

    public class GreaterThanOrEqualToZeroConstraint
    {
    }

    public interface IDomainClassCreationParams
    {
        string ModelNamespace { get; }

        string DesignerSurfaceName { get; }
    }

    public interface IReferenceManager
    {
        string ModelDesignerName { get; }
    }

    public interface IVsEntityDesignerBackend
    {
    }

    public interface IVsEntityDesignerBackendEvents
    {
    }

    public class LastPartOfPlatformShouldMatchDevicePlatformDisplayNameConstraint
    {
    }

    public class LoadedModelManager
    {
    }

    public class MustBeLessThanOrEqualToYConstraint
    {
    }

    public class Name_MatchMustFollowCSharpIdentifierRulesConstraint
    {
    }

    public class Name_MatchMustFollowVisualBasicIdentifierRulesConstraint
    {
    }

    public class NonZeroConstraint
    {
    }

    public class PackageOpenAccessDesignerExtenderProvider
    {
    }

    public class PlatformNames
    {
    }

    public class SelectionValuesMustBeSpecifiedConstraint
    {
    }

    public enum TargetFramework
    {
        DotNet20,
    }

    public class TargetFrameworkPlatform
    {
    }

    public class TargetFrameworkPlatformList
    {
    }

    public class VSHelpers
    {
    }
}
