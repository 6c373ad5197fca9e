/*
 * Plain settings object copied from the parsed parameters and read by ExCMCleanUp during a run.
 */
using SytaVel.SharePoint.Delegation.ExCMCleanUp.CommandLine;

namespace SytaVel.SharePoint.Delegation.ExCMCleanUp
{
    public class ExCMCleanUpSettings
    {
        public bool LegacyOnly { get; set; }

        public bool ShowErrorDetails { get; set; }

        public string SiteUrl { get; set; }
    }
}
