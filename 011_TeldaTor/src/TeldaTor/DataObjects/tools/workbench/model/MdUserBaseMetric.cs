/*
 * Holds the definition of a user metric (names, category, description, calculation mode and
 * decimal count) and turns it to and from one string through StringList. saveSettings and
 * loadSettings must use the same field order, and the string constructor loads such a string
 * directly.
 */
using System;
using TeldaTor.metadata;
using TeldaTor.util;
using TeldaTor.util.config;
namespace TeldaTor.DataObjects.tools.workbench.model
{
	
	public class MdUserBaseMetric
	{
		
		private System.String name;
		private System.String displayName;
		private System.String category;
		private System.String description;
		/// <summary>
		/// A new metric defaults to the raw calculation mode.
		/// </summary>
		private int calc = CALC_RAW;
		private int decimals;
		
		/// <summary>
		/// The calc field takes one of these codes; neither setCalc nor loadSettings checks the
		/// range.
		/// </summary>
		public const int CALC_RAW = 1;
		public const int CALC_AVERAGE = 2;
		public const int CALC_DELTA = 3;
		public const int CALC_DELTA_PER_SECOND = 4;
		
		public MdUserBaseMetric()
		{
		}
		
		public MdUserBaseMetric(System.String s)
		{
			loadSettings(s);
		}
		
		public virtual System.String getName()
		{
			return name;
		}
		
		public virtual void  setName(System.String name)
		{
			this.name = name;
		}
		
		public virtual System.String getDisplayName()
		{
			return displayName;
		}
		
		public virtual void  setDisplayName(System.String displayName)
		{
			this.displayName = displayName;
		}
		
		public virtual System.String getCategory()
		{
			return category;
		}
		
		public virtual void  setCategory(System.String category)
		{
			this.category = category;
		}
		
		public virtual System.String getDescription()
		{
			return description;
		}
		
		public virtual void  setDescription(System.String description)
		{
			this.description = description;
		}
		
		public virtual int getCalc()
		{
			return calc;
		}
		
		public virtual void  setCalc(int calc)
		{
			this.calc = calc;
		}
		
		public virtual int getDecimals()
		{
			return decimals;
		}
		
		public virtual void  setDecimals(int decimals)
		{
			this.decimals = decimals;
		}
		
		public virtual System.String saveSettings()
		{
			// Order: name unquoted, then three quoted texts, then calc and decimals as integers;
			// loadSettings reads them back in exactly this order.
			StringList sl = new StringList();
			sl.append(name);
			sl.appendQuoted(displayName);
			sl.appendQuoted(category);
			sl.appendQuoted(description);
			sl.append(calc);
			sl.append(decimals);
			return sl.ToString();
		}
		
		/// <param name="s">A list previously returned by saveSettings.
		/// </param>
		public virtual void  loadSettings(System.String s)
		{
			StringListParser p = new StringListParser(s);
			name = p.nextString();
			displayName = p.nextQuotedString();
			category = p.nextQuotedString();
			description = p.nextQuotedString();
			calc = p.nextInt();
			decimals = p.nextInt();
		}
		
		/// <summary>
		/// Returns null while no display name is set.
		/// </summary>
		public override System.String ToString()
		{
			return displayName;
		}
	}
}
