using System;
using System.Diagnostics;
using System.IO;

namespace SytaVel.SharePoint.Delegation.ExCMCleanUp.Tests
{
    /// <summary>
    /// Lays out sites for the SharePoint stand-in under one SHAREPOINT_SITES root, shared by all tests,
    /// and runs the built program against them.
    /// </summary>
    static class Sites
    {
        public static readonly string Root = Path.Combine( Path.GetTempPath(), "excm-tests-" + Environment.ProcessId );

        static Sites()
        {
            Environment.SetEnvironmentVariable( "SHAREPOINT_SITES", Root );
        }

        /// <summary>
        /// Creates the site http://localhost/sites/{name} with a .list file per title and returns its folder.
        /// </summary>
        public static string Lay( string name, params string[] listTitles )
        {
            string folder = Path.Combine( Root, "localhost", "sites", name );
            Directory.CreateDirectory( folder );
            foreach( string title in listTitles )
            {
                File.WriteAllText( Path.Combine( folder, title + ".list" ), "Title=" + title + "\n" );
            }
            return folder;
        }

        public static string Url( string name )
        {
            return "http://localhost/sites/" + name;
        }

        /// <summary>
        /// Runs ExCMCleanUp as its own process and returns what it printed.
        /// </summary>
        public static string Run( params string[] args )
        {
            var start = new ProcessStartInfo( "dotnet" ) { RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add( Path.Combine( AppContext.BaseDirectory, "ExCMCleanUp.dll" ) );
            foreach( string arg in args ) start.ArgumentList.Add( arg );
            start.Environment["SHAREPOINT_SITES"] = Root;

            using( Process process = Process.Start( start ) )
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                return output.Replace( "\r\n", "\n" );
            }
        }
    }
}
