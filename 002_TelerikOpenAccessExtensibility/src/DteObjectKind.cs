/*
 * Names project and item kinds by GUID strings, each kept in a static readonly field so callers
 * can compare them with kind strings obtained at run time. Every value except Unknown is written
 * out in braces; Unknown is derived from Guid.Empty instead. Because these are ordinary strings, a
 * comparison only succeeds when the braces and the letter case match, unless the caller ignores
 * case or parses both sides as Guid values.
 */
namespace Telerik.OpenAccess.Extensibility
{
    using System;

    /// <summary>
    /// See: http://msdn.microsoft.com/en-us/library/envdte80.prjkind.aspx for more information
    /// </summary>
    public static class DteObjectKind
    {
        public static readonly string Unknown = Guid.Empty.ToString();
        public static readonly string SolutionDirectory = "{66A26720-8FB5-11D2-AA7E-00C04F688DDE}";
        public static readonly string WindowsCSharp = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";
        public static readonly string WindowsVisualBasic = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}";
        public static readonly string WindowsVisualCPP = "{8BC9CEB8-8B4A-11D0-8D11-00A0C91BC942}";
        public static readonly string WebApplication = "{349C5851-65DF-11DA-9384-00065B846F21}";
        public static readonly string WebSite = "{E24C65DC-7377-472B-9ABA-BC803B73C61A}";
        public static readonly string DistributedSystem = "{F135691A-BF7E-435D-8960-F99683D2D49C}";
        public static readonly string WCF = "{3D9AD99F-2412-4246-B90B-4EAA41C64699}";
        public static readonly string WPF = "{60DC8134-EBA5-43B8-BCC9-BB4BC16C2548}";
        public static readonly string VisualDatabaseTools = "{C252FEB5-A946-4202-B1D4-9916A0590387}";
        public static readonly string Database = "{A9ACE9BB-CECE-4E62-9AA4-C7E7C5BD2124}";
        public static readonly string DatabaseOtherProjTypes = "{4F174C21-8C12-11D0-8340-0000F80270F8}";
        public static readonly string Test = "{3AC096D0-A1C2-E12C-1390-A8335801FDAB}";
        /// <summary>
        /// The 2003 smart device values are distinct from SmartDeviceCSharp and
        /// SmartDeviceVisualBasic below, so code that must handle every smart device project has to
        /// test both pairs.
        /// </summary>
        public static readonly string Legacy2003SmartDeviceCSharp = "{20D4826A-C6FA-45DB-90F4-C717570B9F32}";
        public static readonly string Legacy2003SmartDeviceVisualBasic = "{CB4CE8C6-1BDB-4DC7-A4D3-65A1999772F8}";
        public static readonly string SmartDeviceCSharp = "{4D628B5B-2FBC-4AA6-8C16-197242AEB884}";
        public static readonly string SmartDeviceVisualBasic = "{68B1623D-7FB9-47D8-8664-7ECEA3297D4F}";
        /// <summary>
        /// WorkflowCSharp and Workflow4CSharp hold different GUIDs, so a match on one does not
        /// cover the other.
        /// </summary>
        public static readonly string WorkflowCSharp = "{14822709-B5A1-4724-98CA-57A101D1B079}";
        public static readonly string WorkflowVisualBasic = "{D59BE175-2ED0-4C54-BE3D-CDAA9F3214C8}";
        public static readonly string Workflow4CSharp = "{32F31D43-81CC-4C15-9DE6-3FC5453562B6}";
        /// <summary>
        /// The four deployment kinds each carry a separate GUID, so no single value stands for
        /// deployment projects in general.
        /// </summary>
        public static readonly string DeploymentMergeModule = "{06A35CCD-C46D-44D5-987B-CF40FF872267}";
        public static readonly string DeploymentCab = "{3EA9E505-35AC-4774-B492-AD1749C4943A}";
        public static readonly string DeploymentSetup = "{978C614F-708E-4E1A-B201-565925725DBA}";
        public static readonly string DeploymentSmartDeviceCab = "{AB322303-2255-48EF-A496-5904EB18DA55}";
        public static readonly string VSTA = "{A860303F-1F3F-4691-B57E-529FC101A107}";
        public static readonly string VSTO = "{BAA0C2D2-18E2-41B9-852F-F413020CAA33}";
        public static readonly string SharePointWorkflow = "{F8810EC1-6754-47FC-A15F-DFABD2E3FA90}";
        /// <summary>
        /// This value, the next two XNA values and SharePointVisualBasic contain lowercase hex
        /// letters, so an ordinal, case-sensitive comparison with an uppercase string of the same
        /// GUID fails; compare with StringComparison.OrdinalIgnoreCase or parse both sides with
        /// Guid.
        /// </summary>
        public static readonly string XNAWindows = "{6D335F3A-9D43-41b4-9D22-F6F17C4BE596}";
        public static readonly string XNAXBox = "{2DF5C3F4-5A5F-47a9-8E94-23B4456F55E2}";
        public static readonly string XNAZune = "{D399B71A-8929-442a-A9AC-8BEC78BB2433}";
        public static readonly string SharePointVisualBasic = "{EC05E597-79D4-47f3-ADA0-324C4F7C7484}";
        public static readonly string SharePointCSharp = "{593B0543-81F6-4436-BA1E-4747859CAAE2}";
        public static readonly string Silverlight = "{A1591282-1198-4647-A2B1-27E5FF5F6F3B}";
        /// <summary>
        /// PhysicalFile and PhysicalDirectory differ only in the last digit of the first group, so
        /// a prefix or suffix match cannot tell them apart.
        /// </summary>
        public static readonly string PhysicalFile = "{6BB5F8EE-4483-11D3-8BCF-00C04F8EC28C}";
        public static readonly string PhysicalDirectory = "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}";
    }
}
