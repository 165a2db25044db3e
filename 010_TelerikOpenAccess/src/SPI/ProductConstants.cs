/*
 * Holds the product's assembly names, descriptions, version and build strings, display texts and
 * web addresses as compile-time constants. The values are plain literals with no logic, so every
 * rule here is about keeping related literals consistent with one another. Because they are const,
 * each value is copied into every assembly that uses it when that assembly is compiled. Changing
 * one therefore reaches a caller only after the caller is rebuilt.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace Telerik.OpenAccess.SPI
{
    /// <summary>
    /// Hides the type from editor completion lists in other projects; the type can still be used
    /// and compiled against.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ProductConstants
    {
        /// <summary>
        /// AssemblyQualification repeats this version literally, so the two must be changed
        /// together or the qualified names will point at a different version.
        /// </summary>
        public const string AssemblyVersion = "2015.1.225.1";
        /// <summary>
        /// These build strings are fixed text and are not derived from anything at run time.
        /// Nothing in this code reads or parses them.
        /// </summary>
        public const string TFSVersion = "2015.1.87.3777";
        public const string BuildVersion = "25022015";
        public const string BuildConfiguration = "Build Definition 'CI-Release' executed on Machine 'BUILDHOST01' from URI 'vstfs:///Build/Build/1025871' with TFS sources id '873777'.";
        /// <summary>
        /// Same value as the PublicKeyToken in AssemblyQualification; any re-signing needs both
        /// updated.
        /// </summary>
        public const string PKToken = "7ce17eeaf1d59342";

        /// <summary>
        /// Unlike the assembly names below, this is a short lower-case word and not a dotted name.
        /// </summary>
        public const string TagPrefix = "telerik";
        /// <summary>
        /// The entries are name and description pairs, one pair per assembly. A few, such as
        /// NTDSAssemblyName, ConfigAssemblyName and BatchOperationsDialogTestsAssemblyName, have no
        /// description of their own.
        /// </summary>
        public const string APIAssemblyName = "Telerik.OpenAccess";
        public const string APIAssemblyDescription = "Telerik Data Access .NET 2.0 and .NET 3.0 API assembly.";
        public const string RIAAssemblyName = "Telerik.OpenAccess.Ria.Extensions";
        public const string RIAAssemblyDescription = "Telerik Data Access Ria Extensions for Silverlight 4.";
        public const string IntellitraceAssemblyName = "Telerik.OpenAccess.Intellitrace";
        public const string IntellitraceAssemblyDescription = "Telerik Data Access Intellitrace Integration.";
        public const string DataServicesAssemblyName = "Telerik.OpenAccess.DataServices";
        public const string DataServicesAssemblyDescription = "Telerik Data Access Data Services.";
        public const string RIADesignAssemblyName = "Telerik.OpenAccess.Ria.Extensions.Design";
        public const string RIADesignAssemblyDescription = "Telerik Data Access Ria Extensions for Silverlight 4 Designer.";
        public const string API40AssemblyName = "Telerik.OpenAccess.40.Extensions";
        public const string API40AssemblyDescription = "Telerik Data Access .NET 4.0 API assembly.";
        public const string API35AssemblyName = "Telerik.OpenAccess.35.Extensions";
        public const string API35AssemblyDescription = "Telerik Data Access .NET 3.5 API assembly.";
        public const string RuntimeAssemblyName = "Telerik.OpenAccess.Runtime";
        public const string RuntimeAssemblyDescription = "Telerik Data Access Runtime assembly. Used in connected scenarios.";
        /// <summary>
        /// AddinFile writes and checks the add-in dll path with its own literal, not this constant;
        /// renaming here does not change the descriptors, and those checks ignore case anyway.
        /// </summary>
        public const string AddinAssemblyName = "Telerik.OpenAccess.SDK.AddIn";
        public const string AddinAssemblyDescription = "Telerik Data Access Visual Studio Addin. Contains Visual Studio designer implementations.";
        public const string AddinMenuAssemblyName = "Telerik.OpenAccess.SDK.AddIn.Menu";
        public const string AddinMenuAssemblyDescription = "Telerik Data Access Visual Studio Addin Menu Helper. Contains functionality to dynamically add and remove menues inside Visual Studio.";
        public const string DesignAssemblyName = "Telerik.OpenAccess.Design";
        public const string DesignAssemblyDescription = "Telerik Data Access Design. Contains all common designer implementations.";
        public const string CommonUIAssemblyName = "Telerik.OpenAccess.Common.UI";
        public const string CommonUIAssemblyDescription = "Telerik Data Access Common UI. Contains all common user interface implementations.";
        public const string SchemaToolAssemblyName = "vschema";
        public const string SchemaToolAssemblyDescription = "Telerik Data Access Schema Tool. Creates or updates database schemata.";
        public const string NewEnhancerAssemblyName = "enhancer";
        public const string NewEnhancerAssemblyDescription = "Telerik Data Access Enhancer for Metadata container usage. Injects change tracking and lazy loading code into assembly.";
        public const string EnhancerAssemblyName = "venhance";
        public const string EnhancerAssemblyDescription = "Telerik Data Access Enhancer. Injects change tracking and lazy loading code into assembly.";
        public const string Adonet2GenericAssemblyName = "Telerik.OpenAccess.Adonet2";
        public const string Adonet2GenericAssemblyDescription = "Telerik Data Access ADO.NET driver. Generic driver adapter implementation for .NET ADO drivers.";
        public const string NTDSAssemblyName = "Telerik.OpenAccess.NTDS";
        public const string MySqlAssemblyName = "Telerik.OpenAccess.MySql.Data";
        public const string MySqlAssemblyDescription = "Telerik Data Access MySql driver. Code derived from MySql driver version 1.0.7.";
        public const string NtdsAssemblyDescription = "Telerik.OpenAccess.NTDS";
        public const string ReverseEngineeringAssemblyName = "ReverseEngineering";
        public const string ReverseEngineeringAssemblyDescription = "Telerik Data Access standalone reverse engineering tool.";
        public const string AddinInstallerAssemblyName = "Telerik.OpenAccess.AddinInstaller";
        public const string AddinInstallerAssemblyDescription = "Telerik Data Access Visual Studio Addin installer. Used to install and check the Visual Studio Addin.";
        public const string SDKAssemblyName = "Telerik.OpenAccess.SDK";
        public const string SDKAssemblyDescription = "Telerik Data Access SDK. Contains tools required for the build process.";
        public const string VsPackageAssemblyName = "Telerik.OpenAccess.SDK.VSPackage";
        public const string VsPackageAssemblyDescription = "Telerik Data Access Visual Studio Package. Contains splash screen and product info implementation.";
        public const string ProfilerAssemblyName = "Telerik.OpenAccess.Profiler";
        public const string ProfilerAssemblyDescription = "Telerik Data Access Profiler executable.";
        public const string ConfigAssemblyName = "Telerik.OpenAccess.Config";

        /// <summary>
        /// LongProductName and ProductName hold the same text, so callers can use either and get
        /// the same result.
        /// </summary>
        public const string LongProductName = "Telerik Data Access";
        public const string ProductName = "Telerik Data Access";
        public const string CompanyName = "Telerik AD";
        public const string CopyrightMessage = "Copyright (C) 1996-2015 Telerik AD";
        /// <summary>
        /// Starts with a comma so it can be appended directly to a type or assembly name to form a
        /// full assembly-qualified string. Version and PublicKeyToken must match AssemblyVersion
        /// and PKToken.
        /// </summary>
        public const string AssemblyQualification = ", Version=2015.1.225.1, Culture=neutral, PublicKeyToken=7ce17eeaf1d59342";

        public const string HyperdriveAssemblyName = "Telerik.OpenAccess.Hyperdrive";
        public const string HyperdriveAssemblyDescription = "Telerik Data Access Hyperdrive for hyperdrive performance";
        public const string WinUIAssemblyName = "Telerik.OpenAccess.Windows";
        public const string WinUIAssemblyDescription = "Telerik Data Access Windows Forms Binding";
        public const string WebAssemblyName = "Telerik.OpenAccess.Web";
        public const string WebAssemblyDescription = "Telerik Data Access Web Binding";

        /// <summary>
        /// Unlike the pattern used above, the 40 sits inside these identifiers; keep the spelling
        /// when referencing them.
        /// </summary>
        public const string WebAssembly40Name = "Telerik.OpenAccess.Web.40";
        public const string WebAssembly40Description = "Telerik Data Access addtional Web Binding for .NET 4.0 projects.";

        public const string WebDesignAssembly40Name = "Telerik.OpenAccess.Web.Design";
        public const string WebDesignAssembly40Description = "Telerik Data Access Web design time assembly.";

        public const string VsFileGeneratorAssemblyName = "Telerik.OpenAccess.Dsl.FileGenerator";
        public const string VsFileGeneratorAssemblyDescription = "Telerik Data Access Visual Studio T4 code generation adapter.";

        public const string DslAssemblyName = "Telerik.OpenAccess.Dsl";
        public const string DslAssemblyNameDescription = "Contains Telerik Data Access Dsl actual implementation.";

        public const string DslPackageAssemblyName = "Telerik.OpenAccess.Dsl.DslPackage";
        /// <summary>
        /// Differs from DslPackageAssemblyName only by the ".10" suffix, so the two are separate
        /// assembly names.
        /// </summary>
        public const string DslPackageAssemblyName10 = "Telerik.OpenAccess.Dsl.DslPackage.10";

        public const string DslPackageAssemblyNameDescription = "Telerik Data Access Dsl Package.";

        public const string DslDesignAssemblyName = "Telerik.OpenAccess.Dsl.Design";
        public const string DslDesignAssemblyNameDescription = "Contains Dsl dialogs, Visual Studio helper classes, wizards.";

        public const string CodeGenerationAssemblyName = "Telerik.OpenAccess.CodeGeneration";
        public const string CodeGenerationAssemblyNameDescription = "Contains CodeGen model and various code generation helpers.";

        /// <summary>
        /// Full type name including namespace; the descriptor's FullClassName points at a class in
        /// the same namespace.
        /// </summary>
        public const string AddinBaseTypeName = "Telerik.OpenAccess.Sdk.Addin.VSAddin.BaseAddin";

        public const string CacheClusterAssemblyName = "cachecluster";
        public const string CacheClusterAssemblyDescription = "Telerik Data Access 2nd level cache cluster control UI.";

        public const string LINQPadAssemblyName = "Telerik.OpenAccess.LINQPad";
        public const string LINQPadAssemblyDescription = "Telerik Data Access LINQPad integration.";

        public const string DswAssemblyName = "Telerik.OpenAccess.DSW";
        public const string DswAssemblyDescription = "Telerik Data Access Domain Services Wizard.";

        public const string ExtensibilityAssemblyName = "Telerik.OpenAccess.Extensibility";
        public const string ExtensibilityAssemblyDescription = "Telerik Data Access Extensibility Core.";

        public const string ExtensibilityContractsAssemblyName = "Telerik.OpenAccess.Extensibility.Contracts";
        public const string ExtensibilityContractsAssemblyDescription = "Telerik Data Access Extensibility Contracts.";

        public const string BatchOperationsDialogTestsAssemblyName = "Telerik.OpenAccess.Tests.BatchOperationsDialog";

        /// <summary>
        /// Plain string constants; nothing in this code fetches or checks these addresses.
        /// </summary>
        public const string DataAccessIconUrl = @"http://www.vendor.example/images/nuget-data-access.png";
        public const string OpenAccessIconUrl = @"http://www.vendor.example/images/nuget-orm.png";
        public const string DataAccessHomePageUrl = @"http://www.vendor.example/data-access";
        public const string LicenseAgreementUrl = @"http://www.vendor.example/purchase/license-agreement/data-access";
    }
}
