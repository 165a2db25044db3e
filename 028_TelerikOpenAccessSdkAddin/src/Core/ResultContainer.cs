using System;
using System.Collections;

namespace Telerik.OpenAccess.Sdk.Addin.Core
{
    /// <summary>
    /// Carries a result list out of a domain that is about to be unloaded: the container travels
    /// by value into the host domain and there hands the list to the static method methodName of
    /// the type typeName.
    /// </summary>
    [Serializable]
    internal class ResultContainer
    {
        private readonly ArrayList result;
        private readonly string typeName;
        private readonly string methodName;

        public ResultContainer(ArrayList result, string typeName, string methodName)
        {
            this.result = result;
            this.typeName = typeName;
            this.methodName = methodName;
        }

        public CrossAppDomainDelegate GetDelegate()
        {
            return new CrossAppDomainDelegate(this.Provide);
        }

        private void Provide()
        {
            Type.GetType(this.typeName).GetMethod(this.methodName).Invoke(null, new object[] { this.result });
        }
    }
}
