using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Telerik.Data.Dsl
{
    /// <summary>
    /// The class that defines the overall behavior of a tool for creating new instances of a relationship.
    /// For a one-step tool, specifies the domain classes that participate in the relationship that will be added to the diagram. For a two-step tool, specifies the source end point and the destination end point for a connection line that will represent the relationship in the diagram.
    /// </summary>
    public static class ConnectGeneralization
    {
        #region Type-specific
        #region CanAcceptSource
        
        /// <summary>
        /// Called by <see cref="CreateGeneralizationConnectAction.CanAcceptElement"/> when mouse moves over a diagram containing a connection of this time while the cursor is in connection mode.
        /// <para>Checks whether this kind of connection can connect to this type of element.</para>
        /// <para>Return true if the reference is to a domain class that can be the source of a connection of this type, otherwise return false.</para>
        /// </summary>
        /// <param name="candidate">Candidate end point of the link.</param>
        /// <returns>True if a link can be created.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public static bool CanAcceptSource(ModelElement candidate)
        {
            if (candidate == null) return false;
            // Interfaces are checked first so that an interface source takes the Implementation
            // path.
            if (candidate as Interface != null)
            { 
                return true;
            }
            if (candidate as DomainType != null)
            { 
                return true;
            }
            return false;
        }
        #endregion
        #region CanAcceptTarget
        
        /// <summary>
        /// Called by <see cref="CreateGeneralizationConnectAction.CanAcceptElement"/> when mouse moves over a diagram containing a connection of this time while the cursor is in connection mode.
        /// <para>Checks whether this kind of connection can connect to this type of element.</para>
        /// <para>Return true if the reference is to a domain class that can be the target of a connection of this type, otherwise return false.</para>
        /// </summary>
        /// <param name="candidate">Candidate end point of the link.</param>
        /// <returns>True if a link can be created.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public static bool CanAcceptTarget(ModelElement candidate)
        {
            if (candidate == null) return false;
            if (candidate as DomainClass != null)
            { 
                return true;
            }
            // The DomainClass test above would also pass elements that are types, so any
            // DomainType is accepted as a target.
            if (candidate as DomainType != null)
            { 
                return true;
            }
            return false;
        }
        #endregion
        #region CanAcceptSourceAndTarget
        /// <summary>
        /// Called by <see cref="CreateGeneralizationConnectAction.CanAcceptElement"/> when mouse moves over a diagram containing a connection of this time while the cursor is in connection mode.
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
            if (candidateSource == null)
            {
                if (candidateTarget != null)
                {
                    throw new System.ArgumentNullException("candidateSource");
                }
                return false;
            }
            bool result = CanAcceptSource(candidateSource);
            if (!result || candidateTarget == null)
            {
                return result;
            } 
            // Order matters: this branch must run before the DomainType branch so an interface
            // source yields Implementation.
            if (candidateSource as Interface != null && candidateTarget as DomainClass != null)
            { 
                    Interface vsource;
                    vsource = (Interface)candidateSource; 
                    DomainClass vtarget;
                    vtarget = (DomainClass)candidateTarget; 

                // A second Implementation between the same interface and class is refused.
                if (vtarget == null || vsource == null ||   (Implementation.GetLinks(vsource, vtarget).Count > 0))
                {
                    return false;
                }
                return true;
            }
            if (candidateSource as DomainType != null && candidateTarget as DomainType != null)
            { 
                    DomainType vsource;
                    vsource = (DomainType)candidateSource; 
                    DomainType vtarget;
                    vtarget = (DomainType)candidateTarget; 


                        // Single inheritance: a target that already has a base type is refused.
                        // With Inheritance(source, target) the target is the derived type.
                        if (vtarget == null || Inheritance.GetLinkToBaseType(vtarget) != null)
                        {
                            return false;
                        }


                    // A repeated Inheritance between the same pair is refused as well.
                    if (vtarget == null || vsource == null ||   (Inheritance.GetLinks(vsource, vtarget).Count > 0))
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
                // The branches are in the same order as in CanAcceptSourceAndTarget, so the link
                // created matches the rule that accepted it.
                if ( (source as Interface != null) && (target as DomainClass != null))
                {
                    Interface vsource;
                    vsource = (Interface)source; 
                    DomainClass vtarget;
                    vtarget = (DomainClass)target; 
                    // Create the link.
                    ElementLink link1 = new Implementation(
                            vsource,
                            vtarget 
                        );

                        // Set a unique name if the link requires one.
                        if (DomainClassInfo.HasNameProperty(link1))
                        {
                            DomainClassInfo.SetUniqueName(link1);
                        }
                    // End of default code generation.
                    return link1;
                }
                if ( (source as DomainType != null) && (target as DomainType != null))
                {
                    DomainType vsource;
                    vsource = (DomainType)source; 
                    DomainType vtarget;
                    vtarget = (DomainType)target; 
                    // Create the link.
                    ElementLink link = new Inheritance(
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
