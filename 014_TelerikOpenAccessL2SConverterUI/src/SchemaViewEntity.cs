/*
 * Holds a name and an IsView flag for one schema entity and raises PropertyChanged only when a
 * setter receives a different value. Repeated assignments of the same value stay silent, so bound
 * grids and SettingsViewModel react only to real changes.
 */
using System.ComponentModel;

namespace Telerik.OpenAccess.L2SConverter.UI
{
   public class SchemaViewEntity : INotifyPropertyChanged
   {
      #region Fields

      private bool isView;
      private string name;

      #endregion

      #region Constructors

      /// <summary>
      /// Goes through the setters, but no handler can be attached yet, so construction raises
      /// nothing.
      /// </summary>
      public SchemaViewEntity(bool isView, string name)
      {
         this.IsView = isView;
         this.Name = name;
      }

      #endregion

      #region Properties

      public bool IsView
      {
         get
         {
            return this.isView;
         }
         set
         {
            // Equal values return without raising, which keeps select-all recounts in
            // SettingsViewModel from firing on no-op assignments.
            if (this.isView != value)
            {
               this.isView = value;
               OnPropertyChanged("IsView");
            }
         }
      }

      public string Name
      {
         get
         {
            return this.name;
         }
         set
         {
            if (value != this.name)
            {
               this.name = value;
               OnPropertyChanged("Name");
            }
         }
      }

      #endregion

      #region INotifyPropertyChanged Members

      public event PropertyChangedEventHandler PropertyChanged;

      protected void OnPropertyChanged(string propertyName)
      {
         // With no subscribers the event field is null, and raising is skipped.
         if (this.PropertyChanged != null)
         {
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
         }
      }

      #endregion
   }
}
