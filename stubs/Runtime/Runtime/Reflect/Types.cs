// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Reflect (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Reflect
{




}
