/*
 * Holds the cleanup outcome for one named list and turns it into a message for the user, with
 * error details included or left out on request. A static helper supplies the names of the lists
 * to process: two legacy names always, and four more unless legacyOnly is set.
 */
using System;
using System.Collections.Generic;

namespace SytaVel.SharePoint.Delegation.ExCMCleanUp
{
	public struct ExCMListInfo
	{
		public string ListName;
		public ExCMListStatus Status;
		public string ErrorMessage;
		public string ErrorStackTrace;
		#region Constructors

		/// <summary>
		/// Used for outcomes without an error, so both error fields stay null.
		/// </summary>
		public ExCMListInfo(string listName, ExCMListStatus status)
			: this(listName, status, null, null)
		{
		}

		public ExCMListInfo(string listName, ExCMListStatus status, string errorMessage, string errorStackTrace)
		{
			ListName = listName;
			Status = status;
			ErrorMessage = errorMessage;
			ErrorStackTrace = errorStackTrace;
		}
		#endregion
		#region Results String
		public string GetResultMessage(bool showErrorDetails)
		{
			if (Status == ExCMListStatus.Removed)
			{
				return string.Format("The '{0}' list was removed.", ListName);
			}
			else if (Status == ExCMListStatus.Error)
			{
				// The detailed form puts the stack trace on its own lines, while the short form
				// keeps only the error message on one line.
				return showErrorDetails
					? string.Format("An error occurred removing the '{0}' list.\n\nError: {1}\n{2}\n", ListName, ErrorMessage, ErrorStackTrace)
					: string.Format("An error occurred removing the '{0}' list. Error: {1}", ListName, ErrorMessage);
			}
			else if (Status == ExCMListStatus.DoesNotExist)
			{
				return string.Format("The '{0}' list does not exist.", ListName);
			}

			// NotSet, and any value outside the enum, falls through to this message.
			return string.Format("The '{0}' list has an unknown status.", ListName);
		}
		#endregion
		#region Static - Get List Names
		/// <summary>
		/// Gets the set of Expert Configuration Manager list names.
		/// </summary>
		/// <param name="legacyOnly">If set to <c>true</c> the new ExCM 2 
		/// list names will not be returned.</param>
		public static string[] GetExCMListNames(bool legacyOnly)
		{
			List<string> listNames = new List<string>();

			listNames.Add("Delegation Mail Body Providers");
			listNames.Add("Delegation Providers");

			// With legacyOnly false, the array holds six names: the two legacy names first, then
			// these four.
			if (!legacyOnly)
			{
				listNames.Add("Delegated Administrators");
				listNames.Add("Delegation Mail Definitions");
				listNames.Add("Invitation Logs");
				listNames.Add("Delegation Change Logs");
			}
			return listNames.ToArray();
		}
		#endregion
	}
}
