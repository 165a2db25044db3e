using System.Runtime.InteropServices;
using Telerik.Data.Dsl;

namespace Telerik.VS.Data.Design
{
    /// <summary>
    /// The "MetaModel" automation object of an open .rlinq document: it hands the document's
    /// domain model to the wizards that run after the item is created.
    /// </summary>
    [ComVisible(true)]
    public class DslExtensibleObject
    {
        private readonly DomainModel metaModel;

        public DslExtensibleObject(DomainModel metaModel)
        {
            this.metaModel = metaModel;
        }

        public DomainModel MetaModel
        {
            get { return this.metaModel; }
        }
    }
}
