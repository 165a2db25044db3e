/*
 * Builds a document model from a file by passing the file's full path to a DotNetBuilder and
 * returning the result. Any exception from the build reaches the caller unchanged. The file
 * argument must be non-null because its FullName is read.
 */
using System;
using System.IO;
using System.Windows.Forms;

using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.merge;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;


using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.Dom.input;
using Telerik.OpenAccess.Sdk.Dom.output;


namespace TeldaTor.DataObjects.tools.workbench.classgeneration
{
	public class GenUtils
	{
		public static Document getDocument(System.IO.FileInfo file)
		{
			Document document=null;
			
			DotNetBuilder builder=new DotNetBuilder();							
			String fileName=file.FullName;

			try 
			{
				document=builder.build(fileName);
			}
			catch (System.Exception)
			{				
				throw;
			}
			return document;
		}


	}
}
