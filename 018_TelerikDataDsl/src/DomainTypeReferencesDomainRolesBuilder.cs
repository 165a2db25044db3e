using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Telerik.Data.Dsl
{
    /// <summary>
    /// The class that defines the overall behavior of a tool for creating new instances of a relationship.
    /// For a one-step tool, specifies the domain classes that participate in the relationship that will be added to the diagram. For a two-step tool, specifies the source end point and the destination end point for a connection line that will represent the relationship in the diagram.
    /// </summary>
    public static class DomainTypeReferencesDomainRolesBuilder
    {
        #region Type-specific
        #region CanAcceptSource
        
        /// <summary>
        /// Called by <see cref="CreateDomainTypeReferencesDomainRolesConnectAction.CanAcceptElement"/> when mouse moves over a diagram containing a connection of this time while the cursor is in connection mode.
        /// <para>Checks whether this kind of connection can connect to this type of element.</para>
        /// <para>Return true if the reference is to a domain class that can be the source of a connection of this type, otherwise return false.</para>
        /// </summary>
        /// <param name="candidate">Candidate end point of the link.</param>
        /// <returns>True if a link can be created.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public static bool CanAcceptSource(ModelElement candidate)
        {
            if (candidate == null) return false;
            // Only a DomainType may start this connection.
            if (candidate as DomainType != null)
            { 
                return true;
            }
            return false;
        }
        #endregion
        #region CanAcceptTarget
        
        /// <summary>
        /// Called by <see cref="CreateDomainTypeReferencesDomainRolesConnectAction.CanAcceptElement"/> when mouse moves over a diagram containing a connection of this time while the cursor is in connection mode.
        /// <para>Checks whether this kind of connection can connect to this type of element.</para>
        /// <para>Return true if the reference is to a domain class that can be the target of a connection of this type, otherwise return false.</para>
        /// </summary>
        /// <param name="candidate">Candidate end point of the link.</param>
        /// <returns>True if a link can be created.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public static bool CanAcceptTarget(ModelElement candidate)
        {
            if (candidate == null) return false;
            // Only a DomainRole may end this connection.
            if (candidate as DomainRole != null)
            { 
                return true;
            }
            return false;
        }
        #endregion
        #region CanAcceptSourceAndTarget
        /// <summary>
        /// Called by <see cref="CreateDomainTypeReferencesDomainRolesConnectAction.CanAcceptElement"/> when mouse moves over a diagram containing a connection of this time while the cursor is in connection mode.
        /// <para>Checks whether this kind of connection can connect this type of element to the other type of element.</para>
        /// <para>Return true if the a reference is to a domain class and the other reference is to a another domain class and a connection of this type can by created between the two classes. Otherwise, return false.</para>
        /// </summary>
        /// <param name="candidateSource">The candidate link source.</param>
        /// <param name="candidateTarget">The candidate link target.</param>
        /// <returns>True if a link can be created.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")] 
        public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
        {
            // A null source with a non-null target is a caller error, but null for both returns
            // false.
            if (candidateSource == null)
            {
                if (candidateTarget != null)
                {
                    throw new System.ArgumentNullException("candidateSource");
                }
                return false;
            }
            bool result = CanAcceptSource(candidateSource);
            // With no target yet, the answer depends on the source alone.
            if (!result || candidateTarget == null)
            {
                return result;
            } 
            if (candidateSource as DomainType != null && candidateTarget as DomainRole != null)
            { 
                    DomainType vsource;
                    vsource = (DomainType)candidateSource; 
                    DomainRole vtarget;
                    vtarget = (DomainRole)candidateTarget; 

                // Only a repeated link for the same pair is refused; no cardinality limit is
                // checked on either end.
                if (vtarget == null || vsource == null ||   (DomainTypeReferencesDomainRoles.GetLinks(vsource, vtarget).Count > 0))
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        #endregion
        #region Connect
        /// <summary>
        /// Called when a new connection is made
        /// </summary>
        /// <param name="source">Source end of the link.</param>
        /// <param name="target">Target end of the link.</param>
        /// <returns>Created link</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
        public static ElementLink Connect(ModelElement source, ModelElement target)
        {
            // Both ends must be non-null; any pair failing the checks throws
            // InvalidOperationException.
            if (source == null)
            {
                throw new System.ArgumentNullException("source");
            }
            if (target == null)
            {
                throw new System.ArgumentNullException("target");
            }
            if (CanAcceptSourceAndTarget(source, target))
            {
                if ( (source as DomainType != null) && (target as DomainRole != null))
                {
                    DomainType vsource;
                    vsource = (DomainType)source; 
                    DomainRole vtarget;
                    vtarget = (DomainRole)target; 
                    // Create the link.
                    ElementLink link = new DomainTypeReferencesDomainRoles(
                            vsource,
                            vtarget 
                        );

                        // Set a unique name if the link requires one.
                        if (DomainClassInfo.HasNameProperty(link))
                        {
                            DomainClassInfo.SetUniqueName(link);
                        }
                    // End of default code generation.
                    return link;
                }
            }
            // Reached only when the pair fails CanAcceptSourceAndTarget.
            throw new System.InvalidOperationException();
        }
        #endregion
        #endregion
    }
}
