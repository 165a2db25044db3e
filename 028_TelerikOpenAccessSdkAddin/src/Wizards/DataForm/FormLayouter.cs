using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection; 

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm
{	
	class FormLayouter
	{   	             
        public FormLayouter()
		{
		}

		/// <summary>
		/// The method sets the height of the given form according to the given control.
		/// </summary>
		public static void AdjustSize(Form form, Control newControl)
		{
            // The form must reach 24 px below the control's bottom edge.
            int h = newControl.Location.Y + newControl.Size.Height + 24;
            
            // Growth is capped at 640 px; a form already at or above the cap is never resized, and
            // AutoScroll covers the overflow.
            const int MaxHeight = 640;
            if (form.Size.Height < h)
            {
                if (form.Size.Height < MaxHeight)
                {
                    // Adds another 24 px margin when growing, e.g. a control with bottom at 300
                    // gives h = 324 + 24 = 348.
                    h += 24;
                    if (h > MaxHeight)
                    {
                        h = MaxHeight;
                    }
                    form.Size = new Size(form.Size.Width, h);
                    form.Invalidate();
                }
            }
		}

		/// <summary>
		/// Determins if the type is a primetive type.
		/// </summary>
		protected static bool IsPrimitiveType(Type t)
		{
			// Nullable<T> counts as primitive when its T does.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>))
			{
				return IsPrimitiveType(t.GetGenericArguments()[0]);
			}
			return t.IsPrimitive
				|| t == typeof(string)
				|| t == typeof(DateTime)
				|| t == typeof(Guid)
				|| t == typeof(decimal);
		}
    }	
}
