using System;
using System.Globalization;
using Microsoft.VisualStudio.Shell;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Registers a single-file generator (custom tool) for one project system.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    internal sealed class ProvideCodeGeneratorAttribute : RegistrationAttribute
    {
        private readonly Type generatorType;
        private readonly string name;
        private readonly string description;
        private readonly bool generatesDesignTimeSource;

        public ProvideCodeGeneratorAttribute(Type generatorType, string name, string description, bool generatesDesignTimeSource)
        {
            this.generatorType = generatorType;
            this.name = name;
            this.description = description;
            this.generatesDesignTimeSource = generatesDesignTimeSource;
        }

        public string ProjectSystem { get; set; }

        private string GeneratorKey
        {
            get { return string.Format(CultureInfo.InvariantCulture, @"Generators\{0}\{1}", this.ProjectSystem, this.name); }
        }

        private string ClassKey
        {
            get { return string.Format(CultureInfo.InvariantCulture, @"CLSID\{0:B}", this.generatorType.GUID); }
        }

        public override void Register(RegistrationContext context)
        {
            using (Key key = context.CreateKey(this.ClassKey))
            {
                key.SetValue(string.Empty, this.description);
                key.SetValue("Class", this.generatorType.FullName);
                key.SetValue("InprocServer32", "mscoree.dll");
                key.SetValue("Assembly", this.generatorType.Assembly.FullName);
                key.SetValue("ThreadingModel", "Both");
            }
            using (Key key = context.CreateKey(this.GeneratorKey))
            {
                key.SetValue(string.Empty, this.description);
                key.SetValue("CLSID", this.generatorType.GUID.ToString("B"));
                key.SetValue("GeneratesDesignTimeSource", this.generatesDesignTimeSource ? 1 : 0);
            }
        }

        public override void Unregister(RegistrationContext context)
        {
            context.RemoveKey(this.ClassKey);
            context.RemoveKey(this.GeneratorKey);
        }
    }

    /// <summary>
    /// Tells a project system that files with the extension are opened by the editor factory.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    internal sealed class EditorFactoryNotifyForProjectAttribute : RegistrationAttribute
    {
        private readonly string projectSystem;
        private readonly string fileExtension;
        private readonly Type factoryType;

        public EditorFactoryNotifyForProjectAttribute(string projectSystem, string fileExtension, Type factoryType)
        {
            this.projectSystem = projectSystem;
            this.fileExtension = fileExtension;
            this.factoryType = factoryType;
        }

        private string KeyName
        {
            get { return string.Format(CultureInfo.InvariantCulture, @"Projects\{0}\FileExtensions\{1}", new Guid(this.projectSystem).ToString("B"), this.fileExtension); }
        }

        public override void Register(RegistrationContext context)
        {
            using (Key key = context.CreateKey(this.KeyName))
            {
                key.SetValue("EditorFactoryNotify", this.factoryType.GUID.ToString("B"));
            }
        }

        public override void Unregister(RegistrationContext context)
        {
            context.RemoveKey(this.KeyName);
        }
    }

    /// <summary>
    /// Puts a control of the package's assemblies into the toolbox under the given tab.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    internal sealed class ProvideToolboxControlAttribute : RegistrationAttribute
    {
        private readonly string name;
        private readonly Type controlType;
        private readonly bool isWpfControl;

        public ProvideToolboxControlAttribute(string name, Type controlType, bool isWpfControl)
        {
            this.name = name;
            this.controlType = controlType;
            this.isWpfControl = isWpfControl;
        }

        private string KeyName
        {
            get { return @"ToolboxControlsInstaller\" + this.controlType.Assembly.FullName; }
        }

        public override void Register(RegistrationContext context)
        {
            using (Key key = context.CreateKey(this.KeyName))
            {
                key.SetValue(string.Empty, this.name);
                key.SetValue("Codebase", this.controlType.Assembly.Location);
                key.SetValue("WpfControls", this.isWpfControl ? 1 : 0);
            }
        }

        public override void Unregister(RegistrationContext context)
        {
            context.RemoveKey(this.KeyName);
        }
    }
}
