using System;
using System.Windows.Forms;
using System.Drawing;

using Telerik.OpenAccess.Sdk.Design.Wizards;
using InsideVSNet.WizardLibrary;
using Telerik.OpenAccess.Sdk.Design.Helper;

namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject
{
    /// <summary>
    /// The wizard has four pages. A website on VS2005 gets no third page, and with three pages the
    /// skip rule in the base class does not apply.
    /// </summary>
    public class EnableWizardLibrary : EnableWizardLibraryBase
    {
        private ConnectionManager connectionManager;

        /// <summary>
        /// This is the class which holds up all pages.
        /// </summary>
        /// <param name="application"></param>
		public override void AddPages (object application)
		{
			// change title for the new wizard
			Title = "Telerik.OpenAccess Enable Project Wizard";

            // the first page more or less shows the file name
            AddPage (new Page1());

			// note: When adding Page2 the ConnectionManager is instantiated.
			// You always have to call the above *before* the below statement.
            
            // *** Page2 is always added!
            AddPage (new Page2());

			// See: GetNextPageIndex() to see when "Page3" series gets skipped
            
			if (!parameters.IsWebsite)
			{
                // DB Assistant page
                AddPage (new Page3());
			} else if (!parameters.IsVs2005)
			{
			
            // This one adds the ddl options page for websites
                AddPage(new Page3Web());
			}
			
            // This one is here always
			AddPage (new Page4());
		}

        /// <summary>
        /// Nothing needs preparing before AddPages.
        /// </summary>
        public override void InitializeWizard (
			object Application,	ref object[] ContextParams, ref object[] CustomParams)
		{
		}



		#region ConnetionManager

		/// <summary>
		/// The connection manager exists only if something used or assigned it, hence the null
		/// check.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (connectionManager != null)
				{
					connectionManager.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// Created on first read from parameters.ServiceProvider, so parameters must already be
		/// set.
		/// </summary>
		internal ConnectionManager ConnectionManager
		{
			get
			{
				if (this.connectionManager == null)
				{
					this.connectionManager = new ConnectionManager(parameters.ServiceProvider);
				}
				return this.connectionManager;
			}
			set
			{
				connectionManager = value;
			}
		}
		#endregion //ConnectionManager

        #region constructors
        /// <summary>
        /// TO WIZARD DEVELOPERS:     
        /// this is a inherited constructor. just to Make it visible in the designer.
        /// </summary>
        /// <param name="topImage"></param>        
        public EnableWizardLibrary(Image topImage)
            : base(topImage)
        { }

        /// <summary>
        /// This constructor is used. Create a wizard by that way
        /// </summary>
        /// <param name="parameters"></param>
        public EnableWizardLibrary(
                ref Parameters parameters)
            : base((Image) EnableWizardLibraryBase.topImage)
        {
            this.parameters = parameters;
            initialize();
        }

        /// <summary>
        /// This chains to the image-only base constructor, so VSHelp is assigned here and
        /// initialize runs exactly once.
        /// </summary>
        public EnableWizardLibrary(ref Parameters parameters, IHelp vshelp)
            : base((Image)EnableWizardLibraryBase.topImage)
        {
            this.parameters = parameters;
            this.VSHelp     = vshelp;
            initialize();
        }


        /// <summary>
        /// Runs before the first instance constructor, so topImage is set before the base
        /// constructors read it. If the resource is missing or cannot be loaded, topImage stays
        /// null and the header shows no image.
        /// </summary>
        static EnableWizardLibrary()
        {
			// Sets the picture for the Wizard. Any image with this sizes can be used.
            try
            {
                System.IO.Stream stream;
                // The name must match the embedded resource exactly, spaces included. A mismatch
                // returns null.
                stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Telerik.OpenAccess.Sdk.Design.Wizards.Images.EnPrjWizard BG Top Header.BMP");
                if(stream != null)
                    EnableWizardLibraryBase.topImage = new Bitmap(stream);
            } catch (Exception)
            {
            }
            
        } 
        #endregion 
		
	}
}
