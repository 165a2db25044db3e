/*
 * A single shared factory whose element and document overrides make any builder given it produce
 * MdElement and MdDocument nodes instead of plain DOM nodes.
 */
using System;
using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.Dom.input;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary>
	/// Makes builders create workbench elements and documents.
	/// </summary>
	public class MdDOMFactory : DOMFactory
	{
		private static readonly MdDOMFactory instance = new MdDOMFactory();

		public static MdDOMFactory getInstance()
		{
			return instance;
		}

		public override Element element(string name, Namespace ns)
		{
			return new MdElement(name, ns);
		}

		public override Document document(Element root)
		{
			return new MdDocument(root);
		}
	}
}
