/*
 * Declares the command-line switches that the parser fills by reflection; each property carries a
 * switch name, a description, a required flag and a one-letter alias.
 */
using SytaVel.SharePoint.Delegation.ExCMCleanUp.CommandLine;

namespace SytaVel.SharePoint.Delegation.ExCMCleanUp
{
    public class ExCMCleanUpParameters
    {
        private bool _legacyonly;
        [CommandLineSwitch( "legacyonly", "LegacyOnly", false )]
        [CommandLineAlias("l")]
        public bool LegacyOnly
        {
            get { return _legacyonly; }
            set { _legacyonly = value; }
        }

        /// <summary>
        /// SiteUrl is the only required switch; when it is absent, the validation manager reports
        /// it and Program prints usage instead of running.
        /// </summary>
        private string _siteurl;
        [CommandLineAlias("s")]
        [CommandLineSwitch( "siteurl", "Site Url", true )]
        public string SiteUrl
        {
            get { return _siteurl; }
            set { _siteurl = value; }
        }

        private bool _showerrordetails;
        [CommandLineSwitch( "showerrordetails", "ShowErrorDetails", false )]
        [CommandLineAlias("e")]
        public bool ShowErrorDetails
        {
            get { return _showerrordetails; }
            set { _showerrordetails = value; }
        }
    }
}
