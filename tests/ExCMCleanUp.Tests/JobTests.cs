/*
 * Runs the built program as its own process against sites laid out under the shared
 * SHAREPOINT_SITES root, then checks its printed output and which .list files remain. Each printed
 * report starts with a blank line and gives one line per list, in GetExCMListNames order.
 */
using System.IO;
using Xunit;

namespace SytaVel.SharePoint.Delegation.ExCMCleanUp.Tests
{
    /// <summary>
    /// Each job run as a user runs it: the built program against a site laid out on disk.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void SiteUrlRemovesAllSixListsAndKeepsTheOthers()
        {
            string folder = Sites.Lay( "full site", "Delegation Providers", "Invitation Logs", "Documents" );
            // The protected list is still removed, and absent lists are reported without stopping
            // the run.
            File.AppendAllText( Path.Combine( folder, "Delegation Providers.list" ), "AllowDeletion=False\n" );

            string output = Sites.Run( "-siteurl:" + Sites.Url( "full site" ) );

            Assert.Equal( "\nThe 'Delegation Mail Body Providers' list does not exist.\n"
                + "The 'Delegation Providers' list was removed.\n"
                + "The 'Delegated Administrators' list does not exist.\n"
                + "The 'Delegation Mail Definitions' list does not exist.\n"
                + "The 'Invitation Logs' list was removed.\n"
                + "The 'Delegation Change Logs' list does not exist.\n", output );
            // Documents is not one of the six names, so it stays.
            Assert.Equal( new[] { Path.Combine( folder, "Documents.list" ) }, Directory.GetFiles( folder ) );
        }

        [Fact]
        public void LegacyOnlyTouchesOnlyTheTwoLegacyLists()
        {
            string folder = Sites.Lay( "legacy", "Delegation Mail Body Providers", "Delegation Providers", "Invitation Logs" );

            // -s and -l are the aliases of siteurl and legacyonly.
            string output = Sites.Run( "-s:" + Sites.Url( "legacy" ), "-l" );

            Assert.Equal( "\nThe 'Delegation Mail Body Providers' list was removed.\n"
                + "The 'Delegation Providers' list was removed.\n", output );
            // Invitation Logs is outside the legacy two, so it is neither reported nor removed.
            Assert.Equal( new[] { Path.Combine( folder, "Invitation Logs.list" ) }, Directory.GetFiles( folder ) );
        }

        [Fact]
        public void LockedSiteReportsEachListsErrorWithDetailsAndGoesOn()
        {
            string folder = Sites.Lay( "locked", "Delegation Providers", "Invitation Logs" );
            File.WriteAllText( Path.Combine( folder, "ReadOnly" ), "" );

            string output = Sites.Run( "-siteurl:" + Sites.Url( "locked" ), "-showerrordetails" );
            string[] lines = output.Split( '\n' );

            // lines[0] is the leading blank line, lines[3] the blank after the error heading, and
            // the last element is empty after the final newline.
            Assert.Equal( "The 'Delegation Mail Body Providers' list does not exist.", lines[1] );
            Assert.Equal( "An error occurred removing the 'Delegation Providers' list.", lines[2] );
            Assert.StartsWith( "Error: The site " + Sites.Url( "locked" ), lines[4] );
            Assert.Contains( "   at SytaVel.SharePoint.Delegation.ExCMCleanUp.Utilities.ExCMListUtilities.RemoveList(", output );
            Assert.Contains( "An error occurred removing the 'Invitation Logs' list.", lines );
            Assert.Equal( "The 'Delegation Change Logs' list does not exist.", lines[lines.Length - 2] );
            // Both list files and the lock file remain.
            Assert.Equal( 3, Directory.GetFiles( folder ).Length );
        }

        [Fact]
        public void MissingSiteUrlPrintsUsage()
        {
            string output = Sites.Run();

            Assert.Contains( "\t-siteurl:<url>", output );
            Assert.EndsWith( "\nThe required parameter 'siteurl' is missing\n", output );
            Assert.DoesNotContain( " list ", output );
        }
    }
}
