/*
 * Represents a framework version as four numbers (major, minor, build, revision) plus a
 * client-profile flag, and predefines common releases. The constructors clamp negative major and
 * minor numbers to zero and leave Build and Revision at zero, which can only be set afterwards
 * through their setters. Equality compares all five members, while the ordering operators compare
 * only the four numbers. ToString prints major.minor and adds later parts only when they are
 * positive.
 */
using System;
using System.Text;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    public struct FrameworkVersion
    {

        /// <summary>
        /// Calling this() first zeroes every backing field, so Build and Revision start at 0 and
        /// the struct is fully assigned before its properties are set.
        /// </summary>
        public FrameworkVersion(Int32 major, Int32 minor, Boolean isClientProfile)
            :this()
        {
            // Negative inputs are clamped rather than rejected, so (-1, 5) yields version 0.5.
            if (major < 0)
            {
                major = 0;
            }
            if (minor < 0)
            {
                minor = 0;
            }
            this.Major = major;
            this.Minor = minor;
            this.IsClientProfile = isClientProfile;
        }

        /// <summary>
        /// Shorthand for a version that is not a client profile.
        /// </summary>
        public FrameworkVersion(Int32 major, Int32 minor)
            :this(major, minor, false)
        {
        }
        public Int32 Major { get; set; }
        public Int32 Minor { get; set; }
        /// <summary>
        /// Build and Revision have no constructor parameter, and unlike Major and Minor their
        /// setters do not clamp negatives.
        /// </summary>
        public Int32 Build { get; set; }
        public Int32 Revision { get; set; }
        public Boolean IsClientProfile { get; set; }

        /// <summary>
        /// Empty equals default(FrameworkVersion), because every member is zero or false.
        /// </summary>
        public static readonly FrameworkVersion  Empty = new FrameworkVersion(0, 0, false);
        public static readonly FrameworkVersion Version2 = new FrameworkVersion(2, 0, false);
        public static readonly FrameworkVersion Version3 = new FrameworkVersion(3, 0, false);
        public static readonly FrameworkVersion Version35 = new FrameworkVersion(3, 5, false);
        public static readonly FrameworkVersion Version4 = new FrameworkVersion(4, 0, false);
        public static readonly FrameworkVersion Version45 = new FrameworkVersion(4, 5, false);
        public static readonly FrameworkVersion Version2ClientProfile = new FrameworkVersion(2, 0, true);
        public static readonly FrameworkVersion Version3ClientProfile = new FrameworkVersion(3, 0, true);
        public static readonly FrameworkVersion Version35ClientProfile = new FrameworkVersion(3, 5, true);
        public static readonly FrameworkVersion Version4ClientProfile = new FrameworkVersion(4, 0, true);

        /// <summary>
        /// All five members must match, so Version4 == Version4ClientProfile is false.
        /// </summary>
        public static Boolean operator ==(FrameworkVersion version1, FrameworkVersion version2)
        {
            return (
                version1.Major == version2.Major
                && version1.Minor == version2.Minor
                && version1.Build == version2.Build
                && version1.Revision == version2.Revision
                && version1.IsClientProfile == version2.IsClientProfile
                );
        }

        public static Boolean operator !=(FrameworkVersion version1, FrameworkVersion version2)
        {
            return !(version1 == version2);
        }


        /// <summary>
        /// Parts are compared in order: Major, then Minor, Build and Revision, so 4.0 &gt; 3.5.
        /// IsClientProfile is not part of this comparison.
        /// </summary>
        public static Boolean operator >(FrameworkVersion version1, FrameworkVersion version2)
        {
            Int32 current = version1.Major.CompareTo(version2.Major);
            if (current == 0) current = version1.Minor.CompareTo(version2.Minor);
            if (current == 0) current = version1.Build.CompareTo(version2.Build);
            if (current == 0) current = version1.Revision.CompareTo(version2.Revision);
            return current > 0;
        }

        /// <summary>
        /// This is defined as not-less-than, so two versions that differ only in IsClientProfile
        /// are both &gt;= and &lt;= each other, even though == reports them unequal.
        /// </summary>
        public static Boolean operator >=(FrameworkVersion version1, FrameworkVersion version2)
        {
            return !(version1 < version2);
        }

        public static Boolean operator <(FrameworkVersion version1, FrameworkVersion version2)
        {
            // Less-than is greater-than with the operands swapped, so it uses the same ordering.
            return version2 > version1;
        }

        public static Boolean operator <=(FrameworkVersion version1, FrameworkVersion version2)
        {
            return !(version1 > version2);
        }

        public override Boolean Equals(object obj)
        {
            // Null or any other boxed type returns false here instead of failing at the cast
            // below.
            if (false == obj is FrameworkVersion)
            {
                return false;
            }
            var fv = (FrameworkVersion)obj;
            return this == fv;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(this.Major);
            sb.Append(".");
            sb.Append(this.Minor);
            // Build and Revision are each appended only when greater than zero, so 3.5 with Build
            // 0 prints as 3.5, and 4.5 with Build 2 prints as 4.5.2.
            if(this.Build > 0)
            {
                sb.Append(".");
                sb.Append(this.Build);
            }
            if(this.Revision > 0)
            {
                sb.Append(".");
                sb.Append(this.Revision);
            }
            return sb.ToString();
        }
    }
}
