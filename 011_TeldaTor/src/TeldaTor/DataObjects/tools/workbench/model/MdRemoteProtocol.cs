/*
 * Holds one remote protocol entry of a project: its name, an MdStructSet of fields, an
 * export-on-startup flag and any error raised during initialisation. The constructor builds the
 * field set before calling init. Any exception is stored as red HTML text and logged through the
 * project logger, and getProtocol then colours the value red.
 */
namespace TeldaTor.DataObjects.tools.workbench.model
{
	using System;

	using System.Collections;

	using Telerik.OpenAccess.Sdk.CodeModelWrapper;

	public class MdRemoteProtocol
	{
		private MdProject project;
		private string protocol;
		private MdStructSet fields; // pick of properties from mapping
		private string error;

		private bool exportOnStartup;

		public MdRemoteProtocol(MdProject project, string protocol, IDictionary props)
		{
			this.project = project;
			this.protocol = protocol;

			fields = new MdStructSet(project);

			try
			{
				init(props);
			}
			catch (Exception e)
			{
				error = "<html><font color=\"red\">" + e.ToString() + "</font></html>";
				project.getLogger().error(e);
			}
		}

		private void  init(IDictionary props)
		{
		}

		public virtual string getProtocolStr()
		{
			return protocol;
		}

		public virtual MdValue getProtocol()
		{
			MdValue v = new MdValue(protocol);
			if (error != null)
			{
				v.setColor(System.Drawing.Color.Red);
			}
			return v;
		}

		public virtual System.Collections.IList getFieldList()
		{
			return fields.getFieldList();
		}

		public virtual string getError()
		{
			return error;
		}

		public virtual bool isExportOnStartup()
		{
			return exportOnStartup;
		}

		public virtual void setExportOnStartup(bool exportOnStartup)
		{
			this.exportOnStartup = exportOnStartup;
		}

		/// <summary>
		/// Only the field set is saved here; the protocol name and export flag are not written.
		/// </summary>
		public virtual void saveProps(PropertySaver pr)
		{
			fields.saveProps(pr);
		}
	}
}
