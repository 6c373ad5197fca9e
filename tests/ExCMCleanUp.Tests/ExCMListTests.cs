using System.IO;
using Microsoft.SharePoint;
using SytaVel.SharePoint.Delegation.ExCMCleanUp.Utilities;
using Xunit;

namespace SytaVel.SharePoint.Delegation.ExCMCleanUp.Tests
{
    public class ExCMListTests
    {
        [Fact]
        public void GetResultMessageReadsEachStatus()
        {
            Assert.Equal( "The 'A' list was removed.", new ExCMListInfo( "A", ExCMListStatus.Removed ).GetResultMessage( true ) );
            Assert.Equal( "The 'A' list does not exist.", new ExCMListInfo( "A", ExCMListStatus.DoesNotExist ).GetResultMessage( false ) );
            Assert.Equal( "The 'A' list has an unknown status.", new ExCMListInfo( "A", ExCMListStatus.NotSet ).GetResultMessage( false ) );

            var error = new ExCMListInfo( "A", ExCMListStatus.Error, "Denied", "   at X()" );
            Assert.Equal( "An error occurred removing the 'A' list. Error: Denied", error.GetResultMessage( false ) );
            // With true the error splits into a heading, a blank line, the message and the stack
            // text; with false it stays on one line without the stack.
            Assert.Equal( "An error occurred removing the 'A' list.\n\nError: Denied\n   at X()\n", error.GetResultMessage( true ) );
        }

        [Fact]
        public void GetExCMListNamesPutsTheLegacyListsFirst()
        {
            // The two legacy lists come first, so the legacy-only names are a prefix of the full
            // six.
            Assert.Equal( new[] { "Delegation Mail Body Providers", "Delegation Providers" }, ExCMListInfo.GetExCMListNames( true ) );
            Assert.Equal( new[] { "Delegation Mail Body Providers", "Delegation Providers", "Delegated Administrators",
                "Delegation Mail Definitions", "Invitation Logs", "Delegation Change Logs" }, ExCMListInfo.GetExCMListNames( false ) );
        }

        [Fact]
        public void RemoveListLiftsProtectionAndReportsAMissingList()
        {
            string folder = Sites.Lay( "remove", "Delegation Providers" );
            File.AppendAllText( Path.Combine( folder, "Delegation Providers.list" ), "AllowDeletion=False\n" );

            using( SPSite site = new SPSite( Sites.Url( "remove" ) ) )
            using( SPWeb web = site.OpenWeb() )
            {
                Assert.Equal( ExCMListStatus.Removed, ExCMListUtilities.RemoveList( web, "Delegation Providers" ) );
                Assert.Equal( ExCMListStatus.DoesNotExist, ExCMListUtilities.RemoveList( web, "Delegation Providers" ) );
            }
            // The site folder held only that one list file.
            Assert.Empty( Directory.GetFiles( folder ) );
        }
    }
}
