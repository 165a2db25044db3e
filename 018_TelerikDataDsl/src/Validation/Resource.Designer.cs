namespace Telerik.Data.Dsl.Validation {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telerik.Data.Dsl.CustomCode.Validation.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string DuplicateAttributeError {
            get {
                return ResourceManager.GetString("DuplicateAttributeError", resourceCulture);
            }
        }
        
        internal static string DuplicateTypeError {
            get {
                return ResourceManager.GetString("DuplicateTypeError", resourceCulture);
            }
        }
        
        internal static string EmptyAttributeNameError {
            get {
                return ResourceManager.GetString("EmptyAttributeNameError", resourceCulture);
            }
        }
        
        internal static string EmptyOperationNameError {
            get {
                return ResourceManager.GetString("EmptyOperationNameError", resourceCulture);
            }
        }
        
        internal static string EmptyTypeNameError {
            get {
                return ResourceManager.GetString("EmptyTypeNameError", resourceCulture);
            }
        }
        
        internal static string InvalidTypeNameError {
            get {
                return ResourceManager.GetString("InvalidTypeNameError", resourceCulture);
            }
        }
        
        internal static string MissingAttributeTypeWarning {
            get {
                return ResourceManager.GetString("MissingAttributeTypeWarning", resourceCulture);
            }
        }
        
        internal static string OperationAndAttributeHaveSameNameError {
            get {
                return ResourceManager.GetString("OperationAndAttributeHaveSameNameError", resourceCulture);
            }
        }
        
        internal static string ValidationNoLoop {
            get {
                return ResourceManager.GetString("ValidationNoLoop", resourceCulture);
            }
        }
    }
}
