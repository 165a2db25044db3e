/*
 * Contract for the name, modifier and type conversions that OAUtility implements; because
 * OAUtility.Instance is typed as this interface, any other implementation can be assigned in its
 * place.
 */
using System;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.L2SConverter.Engine
{
    public interface IOAUtility
    {
        string GetOAPropertyName(string l2sPropertyName);

        string GetOAFieldName(string propertyName);

        MemberAccessModifier ConvertMemberAccessModifier(string accessModifier);

        TypeAccessModifier ConvertTypeAccessModifier(string accessModifier);

        TypeInheritanceModifier ConvertTypeInheritanceModifier(string inheritanceModifier);

        System.Type ConvertToOAClrType(MetaColumn oaColumn, System.Type l2sType);

        OpenAccessType ConvertDbTypeToAdoType(string l2SDbType);
    }
}
