/*
 * Holds the choices the data context wizard collects: a list of persistent classes with a selected
 * index, plus result type and name, scope flag, web method, and select and where text. InitLists
 * fills the list from the wizard's first page, keeping entries whose flag is false and sorting
 * them by key, and falls back to DesignHelper.BuildKeyDataList when that page is missing or
 * reading it throws. SelectedClass reads and writes through the selected index. InitObjectProvider
 * supplies defaults and runs from the constructor, from InitLists and from both query getters.
 */
using System;
using System.Collections;

using Telerik.OpenAccess.Sdk.Addin.Design;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataContext
{
	using System.Collections.Generic;
	/// <summary>
	/// Orders DictionaryEntry items by their string keys for the sort in InitLists; every item
	/// passed must be a DictionaryEntry or the cast throws.
	/// </summary>
	internal class PersistentTypeNameComparer : IComparer
  {

	  public int Compare(object x, object y)
	  {
		  DictionaryEntry a = (DictionaryEntry) x;
		  DictionaryEntry b = (DictionaryEntry) y;
		  string nameA = a.Key as string;
		  string nameB = b.Key as string;

		  // Two null or empty keys count as equal, so null against "" gives 0 without reaching
		  // CompareTo.
		  if (String.IsNullOrEmpty(nameA) && String.IsNullOrEmpty(nameB))
			return 0;

		  return nameA.CompareTo(nameB);
	  }
  }

	internal class FormParameter
  {
    string resultName = "";
    
    bool usePrivateScope;
    ArrayList persclasses;
    int selectedClassIndex;
    string resultType;
    
    string selectStatement = null;
    string whereCondition = null;

    string webMethod;

    public FormParameter()
    {
      InitObjectProvider();
    }

    public void InitLists(InsideVSNet.WizardLibrary.WizardLibrary theWizard)
    {
      InitObjectProvider();

      try
      {
        // Page 0 is read as Page2. Each of its entries holds an object array: element 0 becomes
        // the stored value, and element 1 is a bool that drops the entry when true. If that page
        // found no classes, its list is null, the foreach throws, and the catch below falls back.
        Page2 pg = (Page2)theWizard.getPage(null, 0);

				if ( pg != null )
				{
              persclasses = new ArrayList();
				  foreach ( DictionaryEntry p in pg.ExistingPersistentClasses)
				  {
              object[] objs = (object[]) p.Value;
              if ( (bool) objs[1] == false)
              {
                persclasses.Add(new DictionaryEntry(p.Key, objs[0]));
              }
				  }
              // Sort list
				persclasses.Sort(new PersistentTypeNameComparer());
          }
          else
          {
            persclasses = DesignHelper.BuildKeyDataList(null);
          }
      }
      catch (Exception exc)
      {
        persclasses = DesignHelper.BuildKeyDataList(null);
      }
      // An empty list gets one placeholder so that index 0, set next, points at an item. That
      // placeholder is not a DictionaryEntry, so the SelectedClass getter falls into its catch and
      // returns null for it.
      if (persclasses.Count == 0)
      {
        persclasses.Add(new KeyDataAsStringAndObject("<empty>", null));
      }

      selectedClassIndex = 0;
    }

    /// <summary>
    /// Scope and result type are reset on every call. Select and where text are filled only while
    /// still null, so text set earlier survives later calls.
    /// </summary>
    public void InitObjectProvider()
    {
      usePrivateScope = true;
      resultType = ObjectProvider.ResultMethodType.WidgetEnumarable.ToString();
      if (selectStatement == null)
      {
        this.selectStatement = "SELECT * FROM %AliasName%Extent AS x";
      }
      if (whereCondition == null)
      {
        whereCondition = "SELECT * FROM %AliasName%Extent AS x";
      }
    }

    public bool UsePrivateScope
    {
      get
      {
        return usePrivateScope;
      }
      set
      {
        usePrivateScope = value;
      }
    }
    
    public object Persclasses
    {
      get
      {
        return persclasses;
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
        selectedClassIndex = value;
      }
    }

    public object SelectedClass
    {
      get
      {
        try
        {
          // An index out of range, or an item that is not a DictionaryEntry, lands in the catch
          // and yields null.
          DictionaryEntry entry = (DictionaryEntry) persclasses[selectedClassIndex];
          return entry.Value;
        }
        catch (Exception exc)
        {
          exc.ToString();
        }
        return null;
      }
      set
      {
        // Resetting to 0 first means a null value, a non-Type value or an unlisted type all select
        // the first entry. A match compares the key with Type.FullName; for example, key
        // "Shop.Order" matches typeof(Shop.Order).
        selectedClassIndex = 0;
        if (value != null && persclasses != null)
        {
          Type toSelect = value as Type;
          if (toSelect != null)
          {
            int pos = 0;
            foreach (
		    object obj in persclasses)
            {
              // Non-DictionaryEntry items become an empty entry with a null key that matches no
              // name, yet pos still counts them so indexes stay aligned with the list.
              DictionaryEntry current = obj is DictionaryEntry ? (DictionaryEntry) obj : new DictionaryEntry();
              if (Equals(current.Key, toSelect.FullName))
              {
                selectedClassIndex = pos;
                break;
              }
              pos++;
            }
          }
        }
      }
    }

    public string ResultType
    {
      get
      {
        return resultType;
      }
      set
      {
        resultType = value;
      }
    }

    public string ResultName
    {
      get
      {
        return resultName;
      }
      set
      {
        resultName = value;
      }
    }

    public string WebMethod
    {
      get
      {
        return webMethod;
      }
      set
      {
        webMethod = value;
      }
    }
    
    /// <summary>
    /// Reading this property while it is null calls InitObjectProvider, which also resets
    /// UsePrivateScope to true and ResultType to its default. The same holds for WhereCondition.
    /// </summary>
    public string SelectStatement
    {
        get { 
            if (selectStatement == null) InitObjectProvider(); 
            return selectStatement; 
        }
        set { selectStatement = value; }
    }
   
   public string WhereCondition
   {
       get { 
           if (whereCondition == null) InitObjectProvider(); 
           return whereCondition; 
       }
       set { whereCondition = value; }
   }

  }
}
