/*
 * Base state shared by the designer dialogs: a list of candidate components and a list of
 * persistent classes, each with a selected index. Init builds both lists. SelectedComponent and
 * SelectedClass translate between indices and the actual objects: they return null when a lookup
 * fails, and when set they reset to index 0 before searching. Dialogs bind to Components and
 * Persclasses and exchange only the indices.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Resources;
 
using Telerik.OpenAccess;
using Telerik.OpenAccess.RT;
 

namespace Telerik.OpenAccess.Sdk.Addin.Design
{
	internal class FormParameters
	{
 
		private bool updating;

  
		private ArrayList components;
		private int selectedComponentIndex;

		private ArrayList persclasses;
		private int selectedClassIndex;


		public FormParameters()
		{
 		}


		public FormParameters(ArrayList list)
		{
 
			Init(list);
 		}


		public void Init(ArrayList list)
		{
 

			if(list!=null)
			{

				components= DesignHelper.BuildKeyDataList(list);
				components.Insert(0,new KeyDataAsStringAndObject("<none>",null));

				if (components.Count == 1)
				{
					selectedComponentIndex=0;
				}
				else
				{
					selectedComponentIndex=1;
				}

			}


            try
            {
                persclasses = new ArrayList(PersistentClassesProvider.GetClassesSorted());
            }
            catch (Exception e)
            {
                // If the class lookup throws, an empty key/data list is used instead.
                persclasses = DesignHelper.BuildKeyDataList(null);
                e.ToString();
            }

			if (persclasses.Count==0)
			{
                // The placeholder has a null Value, which SetSelectedClassByName detects.
                persclasses.Add(new KeyDataAsStringAndObject("<empty, please compile project first>", null)); 
			}

          selectedClassIndex=0;

		}



		public bool Updating
		{
			get
			{
				return updating;
			}
			set
			{
				updating=value;
			}
		}

		public int SelectedComponentIndex
		{
			get
			{
				return selectedComponentIndex;
			}
			set
			{
				selectedComponentIndex=value;
			}
		
		}


		public object SelectedComponent
		{
			get
			{
				try
				{
					// Fails when the list is null or the index is out of range; the catch turns
					// that into a null result.
					KeyDataAsStringAndObject keydata = (KeyDataAsStringAndObject)components[selectedComponentIndex];

					object o = keydata.Value;
					return o;

				}
				catch(Exception e)
				{
					e.ToString();
				}
				return null;

			}
			set
			{
				selectedComponentIndex=0;

				if(value!=null)
				{

					if (components!=null)
					{


						Component  comp = value as Component;
						if (comp != null)
						{

							int index=0;
							foreach (object o in components)
							{
								KeyDataAsStringAndObject keyData=(KeyDataAsStringAndObject)o;

								if (comp.Site != null && keyData.Key.Equals(comp.Site.Name))
								{
									selectedComponentIndex=index;
									break;
								}

								index++;
							}


						}

					}


				}
			}

		}



		public int SelectedClassIndex
		{
			get
			{
				return selectedClassIndex;
			}
			set
			{
				selectedClassIndex=value;
			}
		
		}

        public object SelectedClass
        {
            get
            {
                if (selectedClassIndex >= 0 )
                {

                    try
                    {
                        Object ret = PersistentClassesProvider.Value(persclasses[selectedClassIndex]);
                        return ret;
                    }
                    catch (Exception e)
                    {
                        e.ToString();
                    }
                }
                return null;
            }
            set
            {
                // Defaults to the first class; an unknown type or a non-Type value leaves index 0.
                selectedClassIndex = 0;
                if (value != null && persclasses != null )
                {
                    Type t = value as Type;
                    if (t != null)
                    {
                        int idx = PersistentClassesProvider.IndexOf(t.FullName, persclasses);
                        if (idx != -1)
                        {
                            selectedClassIndex = idx;
                        }
                    }

                }
            }
        }


		public ArrayList Components
		{
			get
			{
				return components;
			}
		
		}

		public ArrayList Persclasses
		{
			get
			{
				return persclasses;
			}
		
		}



	}
}
