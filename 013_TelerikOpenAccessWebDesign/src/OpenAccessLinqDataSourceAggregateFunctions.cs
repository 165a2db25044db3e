/*
 * Defines a fixed set of named aggregate-function instances and maps text onto them. Each public
 * static field holds one instance made through the private constructor, so callers can compare a
 * value against these fields by reference. FromString turns a name into one of these instances,
 * and ToString gives back the stored name.
 */
using System;

namespace Telerik.OpenAccess.Web.Design
{/// <summary>
 ///OpenAccessLinqDataSourceAggregateFunctions 
 ///</summary>
    public class OpenAccessLinqDataSourceAggregateFunctions
    {
        /// <summary>
        /// Set once by the constructor and returned by ToString; FromString compares against
        /// literal strings and does not read it.
        /// </summary>
        private string _name;
        /// <summary>
        ///Average 
        ///</summary>
        public static OpenAccessLinqDataSourceAggregateFunctions Average = new OpenAccessLinqDataSourceAggregateFunctions("Average");
        /// <summary>
        ///Count 
        ///</summary>
        public static OpenAccessLinqDataSourceAggregateFunctions Count = new OpenAccessLinqDataSourceAggregateFunctions("Count");
        /// <summary>
        ///Max 
        ///</summary>
        public static OpenAccessLinqDataSourceAggregateFunctions Max = new OpenAccessLinqDataSourceAggregateFunctions("Max");
        /// <summary>
        ///Min 
        ///</summary>
        public static OpenAccessLinqDataSourceAggregateFunctions Min = new OpenAccessLinqDataSourceAggregateFunctions("Min");
        /// <summary>
        ///None 
        ///</summary>
        public static OpenAccessLinqDataSourceAggregateFunctions None = new OpenAccessLinqDataSourceAggregateFunctions("None");
        /// <summary>
        ///Sum 
        ///</summary>
        public static OpenAccessLinqDataSourceAggregateFunctions Sum = new OpenAccessLinqDataSourceAggregateFunctions("Sum");
        /// <summary>
        ///Unknown 
        ///</summary>
        public static OpenAccessLinqDataSourceAggregateFunctions Unknown = new OpenAccessLinqDataSourceAggregateFunctions(string.Empty);

        /// <summary>
        /// Being private, the constructor limits instances to the ones created inside this class.
        /// </summary>
        private OpenAccessLinqDataSourceAggregateFunctions(string name)
        {
            this._name = name;
        }/// <summary>
         ///FromString 
         ///</summary>
        public static OpenAccessLinqDataSourceAggregateFunctions FromString(string name)
        {
            // Matching is ordinal and ignores case, so "average", "Average" and "AVERAGE" all
            // return the same Average instance. A null name matches none of these checks and falls
            // through to the final return.
            if (string.Equals(name, "Average", StringComparison.OrdinalIgnoreCase))
            {
                return Average;
            }

            if (string.Equals(name, "Count", StringComparison.OrdinalIgnoreCase))
            {
                return Count;
            }

            if (string.Equals(name, "Max", StringComparison.OrdinalIgnoreCase))
            {
                return Max;
            }

            if (string.Equals(name, "Min", StringComparison.OrdinalIgnoreCase))
            {
                return Min;
            }

            if (string.Equals(name, "Sum", StringComparison.OrdinalIgnoreCase))
            {
                return Sum;
            }

            // Any name not matched above ends here.
            return Unknown;
        }/// <summary>
         ///ToString 
         ///</summary>
        public override string ToString()
        {
            // Returns the name given at construction, so Sum.ToString() gives "Sum".
            return this._name;
        }
    }
}
