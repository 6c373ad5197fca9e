using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint;

namespace SytaVel.SharePoint.Delegation.ExCMCleanUp.Utilities
{
    /// <summary>
    /// Use to clean up ExCM lists from the given SPWeb
    /// </summary>
    public class ExCMListUtilities
    {
        /// <summary>
        /// Cleans up the given listNames list.  Disables protection and deletes
        /// the lists.  Will return an array of ExCMListInfo.
        /// </summary>
        /// <param name="web"></param>
        /// <param name="listNames"></param>
        /// <returns></returns>
        public static ExCMListInfo[] CleanUpLists(SPWeb web, string[] listNames) {
            List<ExCMListInfo> listInfos = new List<ExCMListInfo>();

            // Each name is handled on its own; an exception records Error with its message and
            // stack trace, and the loop continues with the next name.
            foreach (string listName in listNames) {
                try {
                    listInfos.Add(new ExCMListInfo(listName, RemoveList(web, listName)));
                } catch (Exception exc) {
                    listInfos.Add(new ExCMListInfo(listName, ExCMListStatus.Error, exc.Message, exc.StackTrace));
                }
            }

            return listInfos.ToArray();
        }

        /// <summary>
        /// Removes the given list.  Disables ListProtection.
        /// </summary>
        /// <param name="web"></param>
        /// <param name="listName"></param>
        /// <returns></returns>
        public static ExCMListStatus RemoveList(SPWeb web, string listName) {
            SPList    list = null;
            try {
                // The list collection indexer throws when no list has this title, so any exception
                // here is reported as DoesNotExist rather than Error.
                list = web.Lists[listName];
            } catch (Exception) {
                return ExCMListStatus.DoesNotExist;
            }

            // Deletion protection has to be lifted and saved with Update before Delete; otherwise
            // Delete throws and the list is reported as Error.
            if (!list.AllowDeletion) {
                list.AllowDeletion = true;
                list.Update();
            }
            list.Delete();

            return ExCMListStatus.Removed;
        }
    }
}
