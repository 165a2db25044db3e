using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.OpenAccess.L2SConverter.Engine.Dbml
{
    /// <summary>
    /// Represents a LINQ to SQL relation entity
    /// </summary>
    public class Class
    {
        /// <summary>
        /// Initializes a new instance of the Class class.
        /// </summary>
        /// <param name="name">Indicates the name of the generated class (e.g. Order).</param>
        /// <param name="accessModifier">Indicates the access modifier for that class; Could be public, private or protected.</param>
        /// <param name="inheritanceModifier">Indicates the inheritance modifier for that class; Could be sealed, abstract or empty for non-sealed.</param>
        /// <param name="columns">Indicates a list of columns for that class</param>
        /// <param name="associations">Indicates a list of associations</param>
        public Class(string name, string accessModifier, string inheritanceModifier, List<Column> columns, List<Association> associations)
        {
            // Columns and associations must be non-null lists; an empty list is allowed. Name and
            // modifiers are not checked.
            if (columns == null)
            {
                throw new ArgumentNullException("columns", "Cannot be null.");
            }

            if (associations == null)
            {
                throw new ArgumentNullException("associations", "Cannot be null.");
            }

            this.Name = name;
            this.AccessModifier = accessModifier;
            this.InheritanceModifier = inheritanceModifier;
            // The caller's list is kept by reference, not copied, so the lookups below see later
            // additions to it.
            this.Colums = columns;
            this.Associations = associations;
            // Derived classes always start empty and are filled by adding to this list after
            // construction.
            this.DerivedClasses = new List<Class>();
        }

        /// <summary>
        /// Gets the name of the generated class 
        /// </summary>
        /// <value>Indicates the name of the generated class (e.g. Order).</value> 
        public string Name { get; private set; }

        /// <summary>
        /// Gets the access modifier for that class.
        /// </summary>
        /// <value>Indicates the access modifier for that class</value> 
        public string AccessModifier { get; private set; }

        /// <summary>
        /// Gets the inheritance modifier for that class.
        /// </summary>
        /// <value>Indicates the inheritance modifier for that class; Could be sealed, abstract or empty for non-sealed.</value> 
        public string InheritanceModifier { get; private set; }

        /// <summary>
        /// Gets the columns in the database
        /// </summary>
        /// <value>Indicates a list of columns</value> 
        public List<Column> Colums { get; private set; }

        /// <summary>
        /// Gets the list of associations
        /// </summary>
        /// <value>Indicates a list of associations</value>
        public List<Association> Associations { get; private set; }

        /// <summary>
        /// Gets the list of derived classes for that class
        /// </summary>
        /// <value>Indicates a list of derived classes for that class</value> 
        public List<Class> DerivedClasses { get; private set; }

        /// <summary>
        /// Returns the name of the current class.
        /// </summary>
        /// <returns>The name of the current class.</returns>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Returns a type column with a given name. If there is a list of columns with the same name an InvalidOperationException is thrown. 
        /// </summary>
        /// <param name="name">The name of the column that should be retrieved.</param>
        /// <returns>A Column object with the given name, or null of it there is no Column entry with such name.</returns>
        /// <exception cref="System.InvalidOperationException">Thrown if there is more than one item in the columns collection with name same as name.</exception>
        public Column GetColumnByName(string name)
        {
            // The query is deferred, so Count and FirstOrDefault each walk the column list; a null
            // name matches columns whose Name is null.
            IEnumerable<Column> queryResult = from c in this.Colums
                      where c.Name == name
                      select c;

            // Duplicates are treated as an invalid .dbml rather than silently choosing the first
            // match.
            if (queryResult.Count() > 1)
            {
                throw new InvalidOperationException(string.Format("Invalid Dbml. Table '{0}' contains more than one column with name '{1}'.", this.Name, name));
            }

            return queryResult.FirstOrDefault();
        }
        
        /// <summary>
        /// Returns a type column with a given member name. If there is a list of columns with the same member name an InvalidOperationException is thrown. 
        /// </summary>
        /// <param name="memberName">The member name of the column that should be retrieved.</param>
        /// <returns>A Column object with the given member name, or null of it there is no Column entry with such member name.</returns>
        /// <exception cref="System.InvalidOperationException">Thrown if there is more than one item in the columns collection with member name same as memberName.</exception>
        public Column GetColumnByMember(string memberName)
        {
            // Matching is by the generated member name, not the database column name, with ordinal
            // case-sensitive comparison.
            IEnumerable<Column> queryResult = from c in this.Colums
                      where c.Member == memberName
                      select c;

            if (queryResult.Count() > 1)
            {
                throw new InvalidOperationException(string.Format("Invalid Dbml. Table '{0}' contains more than one column with member name '{1}'.", this.Name, memberName));
            }

            return queryResult.FirstOrDefault();
        }

        /// <summary>
        /// Returns a type association with a specified name and member. If there is a list of associations with the specified name and member an InvalidOperationException is thrown.
        /// </summary>
        /// <param name="name">The name of the association.</param>
        /// <param name="memberName">The member name of the association.</param>
        /// <returns>An association entity with the defined name and member.</returns>
        /// <exception cref="System.InvalidOperationException">Thrown if there is more than one association with the specified name and member.</exception>
        public Association GetAssociationByNameAndMember(string name, string memberName)
        {
            // Both name and member must match; the same association name may appear more than once
            // with different members.
            IEnumerable<Association> queryResult = from a in this.Associations
                      where a.Name == name && a.Member == memberName
                      select a;

            if (queryResult.Count() > 1)
            {
                throw new InvalidOperationException(string.Format("Invalid Dbml. Table '{0}' contains more than one association with name '{1}' and member '{2}'.", this.Name, name, memberName));
            }

            return queryResult.FirstOrDefault();
        }

        /// <summary>
        /// Returns derived class by a given name. If there are multiple classes with the same name, an exception is thrown. 
        /// </summary>
        /// <param name="name">The name of the derived class.</param>
        /// <returns>A Class object with the defined name. Returns null if not found.</returns>
        public Class GetDerivedClassByName(string name)
        {
            // Only direct derived classes are searched; classes derived further down are not
            // visited.
            IEnumerable<Class> queryResult = from d in this.DerivedClasses
                      where d.Name == name
                      select d;

            // Unlike the other lookups, this throws InvalidOperationException although the summary
            // does not declare it.
            if (queryResult.Count() > 1)
            {
                throw new InvalidOperationException(string.Format("Invalid Dbml. Class '{0}' has more than one derived class with name '{1}'", this.Name, name));
            }

            return queryResult.FirstOrDefault();
        }
    }
}
