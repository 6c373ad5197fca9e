/*
 * Checks the command-line layer against ExCMCleanUpParameters: Parser filling properties by name
 * or alias and collecting unhandled switches, HasInvalidParameters warning only on a missing
 * required switch, the value validators, and the attribute lookup.
 */
using System;
using System.Linq;
using SytaVel.SharePoint.Delegation.ExCMCleanUp.CommandLine;
using Xunit;

namespace SytaVel.SharePoint.Delegation.ExCMCleanUp.Tests
{
    public class CommandLineTests
    {
        /// <summary>
        /// The constructor reads the switch properties before Parse fills them and the unhandled
        /// list.
        /// </summary>
        private static Parser Parse( string commandLine, ExCMCleanUpParameters parameters )
        {
            var parser = new Parser( commandLine, parameters );
            parser.Parse();
            return parser;
        }

        [Fact]
        public void ParserFillsSwitchesByNamesAndAliases()
        {
            var parameters = new ExCMCleanUpParameters();

            // Token 0 keeps its space once the quotes drop and is skipped as the program path, so
            // its -e never sets ShowErrorDetails; stray lacks a dash; the value is cut at the
            // first colon, keeping :8080; -L can only match an alias of legacyonly.
            Parser parser = Parse( "\"-e tools/ExCMCleanUp.dll\" stray \"-SiteUrl:http://localhost:8080/sites/a b\" -L", parameters );

            Assert.Equal( "http://localhost:8080/sites/a b", parameters.SiteUrl );
            Assert.True( parameters.LegacyOnly );
            Assert.False( parameters.ShowErrorDetails );
            Assert.Empty( parser.UnhandledSwitches );
            Assert.Equal( new[] { "legacyonly", "siteurl", "showerrordetails" }, parser.Switches.Select( s => s.Name ) );
            // A bool switch records true; a switch never given keeps null.
            Assert.Equal( new object[] { true, "http://localhost:8080/sites/a b", null }, parser.Switches.Select( s => s.InternalValue ) );
        }

        [Fact]
        public void ParserListsValuelessAndUnknownSwitchesAsUnhandled()
        {
            var parameters = new ExCMCleanUpParameters();

            // -siteurl: has an empty value and -s, siteurl's alias, has none, so each adds
            // siteurl; -force adds its own text; -e sets ShowErrorDetails.
            Parser parser = Parse( "ExCMCleanUp.dll -siteurl: -force:yes -s -e", parameters );

            Assert.Null( parameters.SiteUrl );
            Assert.True( parameters.ShowErrorDetails );
            Assert.Equal( new[] { "siteurl", "force", "siteurl" }, parser.UnhandledSwitches );
        }

        [Fact]
        public void HasInvalidParametersReportsOnlyAMissingRequiredSwitch()
        {
            CommandLineParameterValidationResults results;

            // An unknown switch gives no warning once -s supplies siteurl.
            Assert.False( CommandLineParameterValidationManager.HasInvalidParameters( Parse( "x -s:http://a -unknown", new ExCMCleanUpParameters() ), out results ) );
            Assert.Empty( results.ValidationWarnings );

            // -siteurl without a value leaves the required switch unset, which is the only
            // warning.
            Assert.True( CommandLineParameterValidationManager.HasInvalidParameters( Parse( "x -siteurl -l", new ExCMCleanUpParameters() ), out results ) );
            CommandLineParameterValidationWarning warning = Assert.Single( results.ValidationWarnings );
            Assert.Equal( "siteurl", warning.ParameterName );
            Assert.Equal( "The required parameter 'siteurl' is missing", warning.Message );
        }

        [Fact]
        public void ValidatorsAcceptOnlyTheirValues()
        {
            var boolean = new CommandLineParameterBooleanValidator();
            Assert.True( boolean.Validate( "FALSE" ) );
            Assert.False( boolean.Validate( "yes" ) );
            Assert.False( boolean.Validate( "" ) );

            var range = new CommandLineParameterRangeValidator( new[] { "yes", "no" } );
            Assert.True( range.Validate( "Yes" ) );
            // A null value passes the range check.
            Assert.True( range.Validate( null ) );
            Assert.False( range.Validate( "maybe" ) );

            var enumValidator = new CommandLineParameterEnumValidator( typeof( ExCMListStatus ) );
            // DoesNotExist is an ExCMListStatus member and Deleted is not.
            Assert.True( enumValidator.Validate( "doesnotexist" ) );
            Assert.False( enumValidator.Validate( "Deleted" ) );

            var integer = new CommandLineParameterIntegerValidator();
            Assert.True( integer.Validate( " -42 " ) );
            // 2147483648 is one past int.MaxValue, so overflow fails while surrounding whitespace
            // and a sign pass.
            Assert.False( integer.Validate( "2147483648" ) );
            Assert.False( integer.Validate( "" ) );
        }

        [Fact]
        public void GetCommandLineSwitchAttributesFindsEachSwitch()
        {
            CommandLineSwitchAttribute[] attributes = CommandLineParameterUtility.GetCommandLineSwitchAttributes( typeof( ExCMCleanUpParameters ) );

            // Attributes come back in property order, with only siteurl required.
            Assert.Equal( new[] { "legacyonly", "siteurl", "showerrordetails" }, attributes.Select( a => a.Name ) );
            Assert.Equal( new[] { false, true, false }, attributes.Select( a => a.IsRequired ) );
            Assert.Empty( CommandLineParameterUtility.GetCommandLineSwitchAttributes( typeof( ExCMCleanUpSettings ) ) );
        }
    }
}
