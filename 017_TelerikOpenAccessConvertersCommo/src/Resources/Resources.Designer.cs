namespace Telerik.OpenAccess.Converters.Common.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telerik.OpenAccess.Converters.Common.Resources.Resources", typeof(Resources).Assembly);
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
        
        internal static string ConnectionStringAddedMessage {
            get {
                return ResourceManager.GetString("ConnectionStringAddedMessage", resourceCulture);
            }
        }
        
        internal static string ConnectionStringDeletedMessage {
            get {
                return ResourceManager.GetString("ConnectionStringDeletedMessage", resourceCulture);
            }
        }
        
        internal static string ConversionFailedMessage {
            get {
                return ResourceManager.GetString("ConversionFailedMessage", resourceCulture);
            }
        }
        
        internal static string FileBackedupMessage {
            get {
                return ResourceManager.GetString("FileBackedupMessage", resourceCulture);
            }
        }
        
        internal static string FileExcludedMessage {
            get {
                return ResourceManager.GetString("FileExcludedMessage", resourceCulture);
            }
        }
        
        internal static string ReferencesAddedMessage {
            get {
                return ResourceManager.GetString("ReferencesAddedMessage", resourceCulture);
            }
        }
        
        internal static string RLINQFileAddedToProjectMessage {
            get {
                return ResourceManager.GetString("RLINQFileAddedToProjectMessage", resourceCulture);
            }
        }
    }
}
