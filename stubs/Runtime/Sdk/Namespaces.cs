// Stands in for the namespaces of the older core that the tools import (using) but take no type
// from: each needs a type of its own to exist.
namespace TeldaTor.preview { internal class NamespaceMarker { } }
namespace TeldaTor.Appl.ltm { internal class NamespaceMarker { } }
namespace TeldaTor.DataObjects.design { internal class NamespaceMarker { } }
namespace TeldaTor.DataObjects.tools.datamapper { internal class NamespaceMarker { } }
namespace TeldaTor.DataObjects.tools.util { internal class NamespaceMarker { } }
namespace TeldaTor.ExceptionHandling { internal class NamespaceMarker { } }
namespace TeldaTor.Java { internal class NamespaceMarker { } }
namespace TeldaTor.Relational.SqlGen.drivers { internal class NamespaceMarker { } }
namespace TeldaTor.Relational.sql.diff { internal class NamespaceMarker { } }
namespace TeldaTor.Util { internal class NamespaceMarker { } }
namespace TeldaTor.Util.process { internal class NamespaceMarker { } }
namespace TeldaTor.Util.process.task { internal class NamespaceMarker { } }
namespace TeldaTor.datadictionary.metadata { internal class NamespaceMarker { } }
namespace TeldaTor.metadata.mapping { internal class NamespaceMarker { } }
namespace TeldaTor.util.config { internal class NamespaceMarker { } }
namespace TeldaTor.workbench.types { internal class NamespaceMarker { } }
namespace MdHelperForJOT { internal class NamespaceMarker { } }
namespace TeldaTor.DataObjects.sco { internal class NamespaceMarker { } }
namespace Telerik.OpenAccess.RT.NamedQueries { internal class NamespaceMarker { } }
