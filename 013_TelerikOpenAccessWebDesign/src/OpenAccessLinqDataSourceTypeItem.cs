/*
 * Pairs a display name with an optional Type in an immutable tuple, so items can be shown and
 * sorted case-insensitively by that name.
 */
using System;
namespace Telerik.OpenAccess.Web.Design
{
    public class OpenAccessLinqDataSourceTypeItem:Tuple<string,Type>,IComparable<OpenAccessLinqDataSourceTypeItem>
    {
        /// <summary>
        /// A name-only item leaves Type null.
        /// </summary>
        public OpenAccessLinqDataSourceTypeItem(string name):
            base(name,null)
        {
        }
        /// <summary>
        /// The display name is the type's full name; a null type gives a null name.
        /// </summary>
        public OpenAccessLinqDataSourceTypeItem(Type type):
            base(type!=null?type.FullName:null,type)
        { 
        }
        public OpenAccessLinqDataSourceTypeItem(Type type,string name):
            base(name,type)
        {
        }
        public override string ToString()
        {
            return this.Item1;
        }
        public string DisplayName 
        {
            get { return this.Item1; } 
        }
         public Type Type 
        {
            get { return this.Item2; } 
        }

         public int CompareTo(OpenAccessLinqDataSourceTypeItem other)
         {
             // A null name sorts before any non-null name.
             return String.Compare(this.ToString(), other.ToString(),StringComparison.OrdinalIgnoreCase);
         }
    }
}
