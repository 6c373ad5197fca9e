/*
 * Entry point that parses the process command line into ExCMCleanUpParameters. When a required
 * switch is missing, it prints usage plus the validation warnings and exits. Otherwise it copies
 * the values into ExCMCleanUpSettings and runs the cleanup.
 */
using System;
using SytaVel.SharePoint.Delegation.ExCMCleanUp.CommandLine;


namespace SytaVel.SharePoint.Delegation.ExCMCleanUp
{
    class Program
    {
        static void Main( string[] args )
        {
            ExCMCleanUpParameters parameters;
            CommandLineParameterValidationResults validationResults;
            if( !TryParseParameters( out parameters, out validationResults ) )
            {
                PrintUsage( validationResults );
                return;
            }

            var configSettings = new ExCMCleanUpSettings();
            configSettings.LegacyOnly = parameters.LegacyOnly;
            configSettings.ShowErrorDetails = parameters.ShowErrorDetails;
            configSettings.SiteUrl = parameters.SiteUrl;

            var process = new ExCMCleanUp( configSettings );
            process.Run();
        }

        static bool TryParseParameters( out ExCMCleanUpParameters parameters, out CommandLineParameterValidationResults validationResults )
        {
            parameters = new ExCMCleanUpParameters();

            // Environment.CommandLine is the whole raw command line, including the executable
            // path, rather than the args array given to Main.
            var parser = new Parser( Environment.CommandLine, parameters );
            parser.Parse();

            // HasInvalidParameters returns true when any required switch is unhandled or has no
            // value, so the result is negated to mean success.
            return !CommandLineParameterValidationManager.HasInvalidParameters( parser, out validationResults );
        }

        static void PrintUsage( CommandLineParameterValidationResults validationResults )
        {
            Console.WriteLine();
            Console.WriteLine( "ExCMCleanUp" );
            Console.WriteLine( "\t-siteurl:<url>" );
            Console.WriteLine( "\t[-legacyonly]\n" );
            Console.WriteLine( "\t[-showerrordetails]\n" );

            // Only missing required parameters produce warnings, and each one is printed as its
            // message.
            if( validationResults != null )
            {
                Console.WriteLine();
                foreach( var warning in validationResults.ValidationWarnings )
                {
                    Console.WriteLine( warning.Message );
                }
            }
        }

        public Program( ) {
        }
    }
}
