/*
 * Maps form and wizard-page names to help topics. A static table, filled once, pairs each name
 * with a two-element array holding a help address and an F1 keyword. The GetHelpInfo overloads
 * take the Name of the help provider's Parent, look it up, and copy both strings onto the
 * provider. An unknown name leaves the provider unchanged. AddinVersion is stored statically and
 * passed to the version overload, which does not use it in the lookup.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Design.Helper
{
    public class HelpHelper
    {
        /// <summary>
        /// Keys are the Name of a help provider's Parent control. Each value is a string[2]:
        /// element 0 becomes the provider's URL and element 1 its F1Keyword. Every entry here
        /// leaves the keyword empty.
        /// </summary>
        static IDictionary KeyMapper = new Hashtable();


        
        static string addinVersion= null;
        /// <summary>
        /// Stored statically; GetHelpInfo(HelpProvider) passes it on as the version argument.
        /// </summary>
        public static string AddinVersion
        {
            set
            {
                addinVersion = value;
            }
            get
            {
                return addinVersion;
            }
        }
        static HelpHelper()
        {
            // Returns early if the table already has entries, so Add never meets a key that is
            // already present, which would throw ArgumentException.
            if (KeyMapper.Count > 0)
                return;

            KeyMapper.Add("EnableProject_Page1", new string[2]{"http://www.docs.example/help/openaccess-orm/enable-project-intro.html", ""});
            KeyMapper.Add("EnableProject_Page2", new string[2] { "http://www.docs.example/help/openaccess-orm/enable-project-p2-connection.html", "" });
            KeyMapper.Add("EnableProject_Page3", new string[2] { "http://www.docs.example/help/openaccess-orm/enable-project-p3-backend.html", "" });
            KeyMapper.Add("EnableProject_Page4", new string[2] { "http://www.docs.example/help/openaccess-orm/enable-project-p4-final.html", "" });
            KeyMapper.Add("ExpertEnableForm", new string[2] { "http://www.docs.example/help/openaccess-orm/enable-project-expert-wizard.html", "" });

            KeyMapper.Add("BackendPropertiesForm", new string[2] { "http://www.docs.example/help/openaccess-orm/backend-config.html", "" });
            KeyMapper.Add("CheckSettingForm", new string[2] { "http://www.docs.example/help/openaccess-orm/check-settings.html", "" });

            KeyMapper.Add("QueryDialog", new string[2] { "http://www.docs.example/help/openaccess-orm/oql-query-browser.html", "" });

            KeyMapper.Add("DataForm_Page1", new string[2] { "http://www.docs.example/help/openaccess-orm/data-form-intro.html", "" });
            KeyMapper.Add("DataForm_Page2", new string[2] { "http://www.docs.example/help/openaccess-orm/data-form-p2-object-scope-provider.html", "" });
            KeyMapper.Add("DataForm_Page3", new string[2] { "http://www.docs.example/help/openaccess-orm/data-form-p3-object-provider.html", "" });
            KeyMapper.Add("DataForm_Page4", new string[2] { "http://www.docs.example/help/openaccess-orm/data-form-p4-object-view.html", "" });
            KeyMapper.Add("DataForm_Page4b", new string[2] { "http://www.docs.example/help/openaccess-orm/data-form-p5-dialog-layout.html", "" });
            KeyMapper.Add("DataForm_Page5", new string[2] { "http://www.docs.example/help/openaccess-orm/data-form-p6-final.html", "" });


            KeyMapper.Add("ContextProvider_Page1", new string[2] { "http://www.docs.example/help/openaccess-orm/iobjectcontextprovider-intro.html", "" });
            KeyMapper.Add("ContextProvider_Page2", new string[2] { "http://www.docs.example/help/openaccess-orm/iobjectcontextprovider-p2.html", "" });

            KeyMapper.Add("FetchPlanForm", new string[2] { "http://www.docs.example/help/openaccess-orm/fetch-plans.html", "" });
        }

        /// <summary>
        /// The version overload catches its own exceptions, so a failed lookup does not surface
        /// here.
        /// </summary>
        public static void GetHelpInfo(HelpProvider helpInfo)
        {
            try
            {
                GetHelpInfo(helpInfo, addinVersion);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The version is not part of the lookup; the key is the provider's Parent name. helpInfo
        /// must be an ExtendedHelpProvider, or the cast throws and the empty catch leaves it as it
        /// was. An unknown name also leaves it unchanged, because the Hashtable indexer then yields
        /// null.
        /// </summary>
        public static void GetHelpInfo(HelpProvider helpInfo, string version)
        {
            try
            {
                string key = ((ExtendedHelpProvider)helpInfo).Parent.Name;
                string[] ans = (string[])KeyMapper[key];

                if (ans != null)
                {
                    ((ExtendedHelpProvider)helpInfo).URL = ans[0];
                    ((ExtendedHelpProvider)helpInfo).F1Keyword = ans[1];
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same lookup without the cast. A null provider or Parent throws NullReferenceException
        /// inside the try and is ignored.
        /// </summary>
        public static void GetHelpInfo(ExtendedHelpProvider helpInfo)
        {
            try
            {
                string key = helpInfo.Parent.Name;
                string[] ans = (string[])KeyMapper[key];

                if (ans != null)
                {
                    helpInfo.URL = ans[0];
                    helpInfo.F1Keyword = ans[1];
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
