/*
 * Opens the site at the configured URL, deletes a fixed set of named lists from the web opened
 * from it, and prints one result line per list. Settings are fixed at construction, and Run is the
 * entry point that drives the whole pass.
 */
using System;
using SytaVel.SharePoint.Delegation.ExCMCleanUp.Utilities;
using Microsoft.SharePoint;

namespace SytaVel.SharePoint.Delegation.ExCMCleanUp
{
    public class ExCMCleanUp
    {
        private ExCMCleanUpSettings m_settings;
        public ExCMCleanUp(ExCMCleanUpSettings settings) {
            m_settings = settings;
        }

        private SPSite _site;
        public SPSite Site
        {
            get { return _site; }
            set { _site = value; }
        }

        public ExCMCleanUpSettings Settings
        {
            get { return m_settings; }
        }

        public void Run() {
            System.Console.WriteLine();
            // The site and web are both disposed when their using blocks end, even if the cleanup
            // throws.
            using (SPSite site = new SPSite(Settings.SiteUrl))
            {
                using (SPWeb web = site.OpenWeb())
                {
                    CleanUpLists(web);
                }
            }
        }

        private void CleanUpLists(SPWeb web) {
            // LegacyOnly selects which list names are used; a failure on one list becomes an error
            // entry rather than stopping the rest.
            string[]      listNames = ExCMListInfo.GetExCMListNames( Settings.LegacyOnly );
            ExCMListInfo[] listInfos = ExCMListUtilities.CleanUpLists( web, listNames );

            foreach (ExCMListInfo listInfo in listInfos) {
                System.Console.WriteLine(listInfo.GetResultMessage(Settings.ShowErrorDetails));
            }
        }
    }
}
