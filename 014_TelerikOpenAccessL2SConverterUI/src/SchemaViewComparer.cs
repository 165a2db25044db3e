/*
 * Orders schema entities with IsView false before true, then by Name through string CompareTo,
 * which is culture-sensitive; entities equal on both give 0.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.L2SConverter.UI
{
    public class SchemaViewComparer : Comparer<SchemaViewEntity> 
    {
        public override int Compare(SchemaViewEntity x, SchemaViewEntity y)
        {
            // bool.CompareTo ranks false below true, so entries with IsView false sort first
            // whatever their names.
            if (x.IsView.CompareTo(y.IsView) != 0)
            {
                return x.IsView.CompareTo(y.IsView);
            }
            else
            {
                if (x.Name.CompareTo(y.Name) != 0)
                {
                    return x.Name.CompareTo(y.Name);
                }
                return 0;
            }
        }
    }
}
