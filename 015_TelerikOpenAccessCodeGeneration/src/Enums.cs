/*
 * Declares the access, inheritance and language choices the generators work with. The numbers are
 * explicit and count when a value is stored or cast: TypeAccessModifier.Assembly is 5, while
 * MemberAccessModifier.Assembly is 1.
 */
namespace Telerik.OpenAccess.CodeGeneration
{
    public enum MemberAccessModifier
    {
        Public = 0,
        Assembly = 1,
        Private = 2,
        Family = 3,
        FamilyOrAssembly = 4,
    }

    public enum TypeAccessModifier
    {
        Public = 0,
        Assembly = 5
    }

    public enum TypeInheritanceModifier
    {
        None = 0,
        Abstract = 1,
        Final = 2
    }

    public enum MemberInheritanceModifier
    {
        None = 0,
        Abstract = 1,
        Final = 2, // Only for the property overrides in VB NotOverridable
        Static = 3,
        Override = 4,
        OverrideAbstract = 5,
        New = 6,
        NewAbstract = 7,
        NewVirtual = 8
    }

    public enum ProjectLanguage
    {
        CSharp,
        VisualBasic
    }
}
