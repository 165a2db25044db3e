namespace TeldaTor.DataObjects.tools.workbench.model
{
	using System;
	using System.Collections;
	
	/// <summary> Meta data class representing an externalizer declared by 'pcmapmeta.config' via def of type
	///  '<externalizer typeName="X"/>' or '<extension key="scoFactory" value="X"/>' for an externalized field
	///  or value or element.
	/// </summary>
	public class MdExternalizer
	{
		//******* Data contained in config files
		
		/// <summary> The class name of the type for which to use a externalizer. </summary>
		private System.String typeName;
		
		/// <summary> An expression determining the use of 'externalizer'</summary>
		private bool enabled;
		
		/// <summary> The fully qualified name for a class
		/// implementing Telerik.OpenAccess.IExternalizer
		/// </summary>
		private System.String externalizerName;

		
		//*****  Other data
		
		/// <summary> Arguments to the constructor</summary>
		private System.Collections.IDictionary args = new System.Collections.Hashtable(17);

		public MdExternalizer()
		{
		}

		/// <summary> Returns the typeName.
		/// </summary>
		/// <returns> String
		/// </returns>
		public virtual System.String getTypeName()
		{
			return typeName;
		}
		/// <summary> set the typeName </summary>
		public virtual void setTypeName(System.String typeName)
		{
			this.typeName = typeName;
		}
		
		/// <summary> Returns the enabled.
		/// </summary>
		/// <returns> bool
		/// </returns>
		public virtual bool isEnabled()
		{
			return enabled;
		}
		/// <summary> Sets the enabled.
		/// </summary>
		/// <param name="enabled">The enabled to set
		/// </param>
		public virtual void  setEnabled(bool enabled)
		{
			this.enabled = enabled;
		}

		/// <summary> Removes all the args from the Dictionary.
		/// </summary>
		public virtual void  clear()
		{
			args.Clear();
		}
		
		/// <summary> Returns the args.
		/// </summary>
		/// <returns> Dictionary
		/// </returns>
		public virtual System.Collections.IDictionary getArgs()
		{
			return args;
		}
		/// <summary> Sets the args.
		/// </summary>
		/// <param name="args">The args to set
		/// </param>
		public virtual void  setArgs(System.Collections.IDictionary args)
		{
			this.args = args;
		}
		
		/// <summary>
		/// A null externalizer name shows "SERIALIZED" as the default; free text is accepted
		/// besides the pick list.
		/// </summary>
		public virtual MdValue getExternalizer()
		{
			MdValue v = new MdClassNameValue(externalizerName);
			v.setPickList(PickLists.EXTERNALIZER);
			v.setOnlyFromPickList(false); // additional external classes may be defined in config file
			v.setDefText("SERIALIZED");
			return v;
		}
		
		public virtual void  setExternalizer(MdValue v)
		{
			setExternalizerStr(v.getText());
		}
		
		public virtual System.String getExternalizerStr()
		{
			return externalizerName;
		}
		
		public virtual void  setExternalizerStr(System.String s)
		{
			externalizerName = s;
		}

		/// <summary>
		/// Formats as "typeName=externalizerName"; a null part prints as empty.
		/// </summary>
		public override System.String ToString()
		{
			return typeName + "=" + externalizerName;
		}
	}
}
