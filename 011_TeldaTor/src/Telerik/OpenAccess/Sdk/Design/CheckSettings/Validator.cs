using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Sdk.Design.CheckSettings;

namespace Telerik.OpenAccess.Sdk.Design.CheckSettings
{
	/// <summary>
	/// Base for every check. It holds the name, logger, status and the two callbacks that do the
	/// real work, and sorting uses the name.
	/// </summary>
	public abstract class Validator : IValidator, IComparable<Validator>
	{
		/// <summary>
		/// Callback performing the check operation of a validator.
		/// </summary>
		public delegate IList<LogMessage> CheckDel(Validator val);

		/// <summary>
		/// Callback performing the fix operation of a validator.
		/// </summary>
		public delegate IList<LogMessage> FixDel(Validator val);

		 /// <summary>
		 /// Name of the validator.
		 /// </summary>
		private String name;
		 /// <summary>
		 /// Logger attached to the validator
		 /// </summary>
		private ILogger logger; 
		 /// <summary>
		 /// Flag representing the status.
		 /// </summary>
		private CheckStatus checkStatus;
		/// <summary>
		/// Call back to the check function
		/// </summary>
		private CheckDel checkDel;
		/// <summary>
		/// Call back to the fix function.
		/// </summary>
		private FixDel fixDel;
		/// <summary>
		/// Resolutions of the validator.
		/// </summary>
		private string resolutions;
		/// <summary>
		/// Description of the validator.
		/// </summary>
		private string description;
		/// <summary>
		/// Selected for fix or not.
		/// </summary>
		private bool isSelectedForFix ;
		/// <summary>
		/// Flag whether the validator can be fixed by Telerik.OpenAccess or has to be checked by the user first.
		/// </summary>
		private bool isFixByOpenAccess = true;

		public bool SelectedForFix
		{
			get
			{
				return isSelectedForFix; 
			}
			set 
			{
				isSelectedForFix = value; 
			}
		}

		public string Description
		{ 
			get
			{
				 return description; 
			}
		
			set
			{ 
				description = value; 
			}
		}

		/// <summary>
		/// Derived from the write-only FixByOpenAccess flag. That flag starts true, so a validator
		/// counts as fixable by Telerik.OpenAccess until a subclass or a check clears it.
		/// </summary>
		public string FixProvider
		{
			get 
			{
				if (isFixByOpenAccess)
					return @"Telerik.OpenAccess";
				else
					return @"Manual";
			}
		}

		public bool FixByOpenAccess
		{
			set 
			{
				isFixByOpenAccess = value;
			}
		}

		public string Resolutions
		{ 
			get { return resolutions; }
			set { resolutions = value; }
		}
		
		/// <summary>
		/// Default Constructor
		/// </summary>
		protected Validator()
		{

		}

		/// <summary>
		/// Initializes a validation manipulator.
		/// </summary>
		protected Validator(String name)
			: base()
		{
			this.name = name;
		}
		
		/// <summary>
		/// Initializes a validation manipulator.
		/// </summary>
		protected Validator(String name, ILogger logger, CheckDel checkdel, FixDel fixdel) : base()
		{
			this.name = name;
			this.logger = logger;
			this.checkDel = checkdel;
			this.fixDel = fixdel;
		}
		
		/// <summary>
		/// Return the logger object
		/// </summary>
		public ILogger Logger
		{
			get
			{ 
				return logger;
			}
			set
			{ 
				logger = value;
			}
		}

		/// <summary>
		/// return the name of the validtor.
		/// </summary>
		public String Name
		{
			get
			{
				return name;
			}
			set
			{ 
				name = value;
			}
		}
		
		/// <summary>
		/// Callback to the check delegate to do the check operation
		/// </summary>
		public IList<LogMessage> check(Object obj)
		{
			// The argument is ignored and the callback receives this validator. Without a callback
			// the result is an empty list, not null.
			if (CheckDelegate != null)
				return CheckDelegate(this);
			else
				return new List<LogMessage>();
		}

		/// <summary>
		/// Callback to the fix deleagate to do the fix operation
		/// </summary>
		public IList<LogMessage> fix(Object data)
		{
			// Same rule as check: the argument is unused, and a missing callback yields an empty
			// list.
			if (FixDelegate != null)
				return FixDelegate(this);
			else
				return new List<LogMessage>();
		}

		/// <summary>
		/// returns or sets the CheckDel object
		/// </summary>
		public CheckDel CheckDelegate
		{
			get
			{ 
				return this.checkDel;
			}
			set
			{ 
				this.checkDel = value;
			}
		}
		
		/// <summary>
		/// returns or sets the FixDel object
		/// </summary>
		public FixDel FixDelegate
		{
			get
			{ 
				return this.fixDel;
			}
			set
			{ 
				this.fixDel = value;
			}
		}
		
		/// <summary>
		/// returns or sets the Check status of the validator
		/// </summary>
		public CheckStatus CheckStatus
		{ 
			get
			{ 
				return this.checkStatus;
			}
			set
			{ 
				this.checkStatus = value;
			}
		}
		
		/// <summary>
		/// Implements comparison by name.
		/// </summary>
		public int CompareTo(Validator other)
		{
			// Throws when this name or other is null; a null name on other makes it sort first.
			return this.name.CompareTo(other.name);
		}
	}
}
