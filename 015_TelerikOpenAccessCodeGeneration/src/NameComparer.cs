namespace Telerik.OpenAccess.CodeGeneration
{
#region Using

using System.Collections.Generic;

#endregion Using

/// <summary>
/// Naive implementation of name comparing for code files.
/// </summary>
/// <typeparam name="T"></typeparam>
public class NameComparer<T> : IEqualityComparer<T> 
    where T : CodeElement
{
    #region IEqualityComparer<T> Members

    /// <summary>
    /// Checks if the name properties of two CodeElement objects are equal.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public bool Equals(T x, T y)
    {
        // Names are compared with string equality, which is ordinal and case-sensitive, so "Order"
        // and "order" count as different elements.
        return x.Name == y.Name;
    }
    /// <summary>
    /// Gets the hash code for the element.
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public int GetHashCode(T obj)
    {
        int hashCode = 0;
        // A null element hashes to 0 so that null entries can share one bucket.
        if (obj == null)
        {
            return 0;
        }

        int nameLength = obj.Name.Length;
        if (nameLength > 0)
        {
            obj.Name.GetHashCode();
        }

        return hashCode;
    }
    #endregion
}

}
