using System;
using System.Collections.Generic;

namespace SytaVel.SharePoint.Delegation.ExCMCleanUp.CommandLine
{
    /// <summary>
    /// Used to specify an alias for a command line switch.
    /// </summary>
    /// <remarks>
    /// Each property in you custom switches class can optionally have a set of aliases. This is useful for
    /// associating more understandable aliases that users can sometimes provide a description of what the command line switch represents.
    /// The number of aliases available is unlimited. You can only alias a property once.
    /// </remarks>
    [AttributeUsage( AttributeTargets.Property )]
    public class CommandLineAliasAttribute : Attribute
    {
        // These member variables contain the alias
        protected string m_alias = String.Empty;

        /// <summary>
        /// Constructor for the CommandLineAlias attribute.
        /// </summary>
        /// <param name="alias">The alias for the given property in the command line switch class.</param>
        public CommandLineAliasAttribute( string alias )
        {
            // The alias is stored as given; it is not checked for null, empty or duplicates.
            m_alias = alias;
        }

        /// <summary>
        /// Gets the alias.
        /// </summary>
        public string Alias
        {
            get { return m_alias; }
        }
    }

    /// <summary>
    /// Each class that implements a validator is derived from this base class.
    /// </summary>
    public abstract class CommandLineParameterValidator
    {
        /// <summary>
        /// When overridden, the validation code is applied, passing in the parameters value for verification.
        /// </summary>
        /// <param name="value">The value string from the command line parameter.</param>
        /// <returns>Returns true if the value is considered valid; otherwise false.</returns>
        public abstract bool Validate( string value );
    }

    /// <summary>
    /// The CommandLineParameterBooleanValidator class is used to confirm a command line parameter has a value of true, false.
    /// <remarks>This value is case-insensitive.</remarks>    
    /// </summary>
    public class CommandLineParameterBooleanValidator : CommandLineParameterValidator
    {
        public override bool Validate( string value )
        {
            // Null or empty fails; otherwise only "true" or "false" pass, in any letter case.
            if( String.IsNullOrEmpty( value ) ) return false;

            bool validValue;
            return Boolean.TryParse( value, out validValue );
        }
    }

    /// <summary>
    /// The CommandLineParameterRangeValidator class is used to confirm that a commandline parameter has a value
    /// that exists within a range of expected valid values. This validator will fail the value if it is not part of the range.
    /// </summary>
    public class CommandLineParameterRangeValidator : CommandLineParameterValidator
    {
        // These member variables hold the values
        private string[] m_validValues;

        /// <summary>
        /// Constructor for the CommandLineParameterRangeValidator class initializes it with the
        /// set of valid values to check against.
        /// </summary>
        /// <param name="validValues">String array of valid value.</param>
        public CommandLineParameterRangeValidator( string[] validValues )
        {
            // The array is kept by reference, so later changes to the caller's array change what
            // is accepted.
            m_validValues = validValues;
        }

        /// <summary>
        /// Gets or sets the ValidValues.
        /// </summary>
        public string[] ValidValues
        {
            get { return m_validValues; }
            // Protected so derived validators can replace the accepted set after construction.
            protected set { m_validValues = value; }
        }

        /// <summary>
        /// Derived classes override the Validate method in order to validate the string
        /// from the command line parameter passed in.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>Returns true if the value is considered valid; otherwise false.</returns>
        public override bool Validate( string value )
        {
            if( String.IsNullOrEmpty( value ) ) return true; // let the REQUIRED flag check empty or null values

            // Matching is ordinal and ignores case, so "Yes" matches "yes" but no culture-specific
            // equivalences apply.
            foreach( string expectedValue in ValidValues )
            {
                if( value.Equals( expectedValue, StringComparison.OrdinalIgnoreCase ) )
                {
                    return true;
                }
            }

            // No match fails the value; with an empty ValidValues array every non-empty value
            // fails.
            return false;
        }
    }

    /// <summary>
    /// The CommandLineParameterEnumValidator class is used to confirm a command line parameter has a valid enum value.
    /// </summary>
    /// <remarks>
    /// This kind of validator derives from the CommandLineParameterRangeValidator
    /// in that it populates the set of valid values with the names of an Enum Type.
    /// </remarks>
    public class CommandLineParameterEnumValidator : CommandLineParameterRangeValidator
    {
        /// <summary>
        /// Initializes the enum validator.
        /// </summary>
        /// <param name="enumType">Type of the enum.</param>
        public CommandLineParameterEnumValidator( Type enumType )
            : base( Enum.GetNames( enumType ) )
        {
        }
    }

    /// <summary>
    /// The CommandLineParameterIntegerValidator class is used to confirm a command line parameter
    /// has a value that can be converted to an integer. This validator will fail the value if it
    /// is not part of a valid integer.
    /// </summary>
    public class CommandLineParameterIntegerValidator : CommandLineParameterValidator
    {
        public override bool Validate( string value )
        {
            // Unlike the range validator, an empty value fails here rather than being left to the
            // required check.
            if( String.IsNullOrEmpty( value ) ) return false;

            int validValue;
            // Uses the current culture with a leading sign and surrounding whitespace allowed;
            // values outside Int32, such as 2147483648, fail.
            return Int32.TryParse( value, out validValue );
        }
    }

    /// <summary>
    /// Provides useful methods for working with CommandLineSwitchAttribute
    /// </summary>
    public static class CommandLineParameterUtility
    {
        /// <summary>
        /// Examines a class's custom relection info to
        /// find each member with a CommandLineSwitchAttribute and returns
        /// an list of them. If none are found then an empty list is returned.
        /// </summary>
        /// <param name="classType">The class to look for switch specifics on.</param>
        /// <returns>A CommandLineSwitchAttribute[] array or an empty array if non are found.</returns>
        public static CommandLineSwitchAttribute[] GetCommandLineSwitchAttributes( Type classType )
        {
            // Returns only the attributes, not the members they were found on.
            var attributes = new List<CommandLineSwitchAttribute>();

            // Scan through the specified class's properties and methods looking for CommandLineSwitchAttribute instances
            System.Reflection.MemberInfo[] members = classType.GetMembers();
            // GetMembers returns public members only, so a switch attribute on a non-public
            // property is never found.
            foreach( System.Reflection.MemberInfo member in members )
            {
                // Inherited attributes are ignored, so only attributes declared directly on the
                // member count.
                object[] commandLineInfos = member.GetCustomAttributes(typeof(CommandLineSwitchAttribute),/*inherited*/false);
                
                // The attribute allows one use per member, so a member has either none and is
                // skipped or exactly one.
                if( commandLineInfos != null && commandLineInfos.Length == 1 )
                {
                    // The query was filtered by this type, so the cast always yields a non-null
                    // attribute.
                    attributes.Add( commandLineInfos[0] as CommandLineSwitchAttribute);
                }
            }

            return attributes.ToArray();
        }
    }

    /// <summary>
    /// Checks the parsed switches for required parameters that are missing.
    /// </summary>
    public class CommandLineParameterValidationManager
    {
        /// <summary>
        /// Only required switches are checked here; validators and switches that are not required
        /// are not consulted. results is always non-null on return.
        /// </summary>
        public static bool HasInvalidParameters( Parser parser, out CommandLineParameterValidationResults results )
        {
            results = new CommandLineParameterValidationResults();

            // Copied into a list so Contains can be used for each switch.
            var unhandled = new List<string>( parser.UnhandledSwitches );

            foreach( Parser.SwitchInfo info in parser.Switches )
            {
                // A required switch counts as missing when its name is listed as unhandled or it
                // never received a value.
                if( info.IsRequired && ( unhandled.Contains( info.Name ) || info.InternalValue == null ) )
                {
                    // One warning per missing switch, in the order the parser lists its switches.
                    results.ValidationWarnings.Add( new CommandLineParameterValidationWarning( info.Name, String.Format( "The required parameter '{0}' is missing", info.Name ) ) );
                }
            }

            // True means at least one required switch is missing.
            return ( results.ValidationWarnings != null && results.ValidationWarnings.Count > 0 );
        }


    }

    /// <summary>
    /// The CommandLineParameterValidationResults is used by the CommandLineParameterValidationManager to
    /// store warnings found when examining the command line parameters.
    /// </summary>
    public class CommandLineParameterValidationResults
    {
        /// <summary>
        /// Created in the constructor so callers can add warnings directly without a null check.
        /// </summary>
        private List<CommandLineParameterValidationWarning> m_validationWarnings;

        /// <summary>
        /// The constructor initializes the results.
        /// </summary>
        public CommandLineParameterValidationResults()
        {
            m_validationWarnings = new List<CommandLineParameterValidationWarning>();
        }

        /// <summary>
        /// Gets the list of validation warnings when scanning the command 
        /// line parameters and the class that is designed to receive these 
        /// parameters.
        /// </summary>
        public List<CommandLineParameterValidationWarning> ValidationWarnings
        {
            get { return m_validationWarnings; }
        }
    }

    /// <summary>
    /// The CommandLineParameterValidationWarning is used to convey a warning about a command
    /// line parameter value when scanning the command line parameters and comparing them to
    /// going to be passed into a class that expects these parameters.
    /// </summary>
    public class CommandLineParameterValidationWarning
    {
        // These member variable are used to hold the validation warnings.
        private string m_parameterName;
        private string m_message;

        /// <summary>
        /// The CommandLineParameterValidationWarning constructor.
        /// </summary>
        /// <param name="parameterName">The name of the parameter being validated.</param>
        public CommandLineParameterValidationWarning( string parameterName )
            : this( parameterName, null )
        {
        }

        /// <summary>
        /// The CommandLineParameterValidationWarning constructor.
        /// </summary>
        /// <param name="parameterName">The name of the parameter being validated.</param>
        /// <param name="message">An optional message to convery.</param>
        public CommandLineParameterValidationWarning( string parameterName, string message )
        {
            m_parameterName = parameterName;
            // Message is null when the one-argument constructor is used; printing it then writes
            // an empty line.
            m_message = message;
        }

        /// <summary>
        /// Gets the parameter name.
        /// </summary>
        public string ParameterName
        {
            get { return m_parameterName; }
        }

        /// <summary>
        /// Gets an optional message that may be just what the validator provides.
        /// </summary>
        public string Message
        {
            get { return m_message; }
        }
    }

    /// <summary>
    /// Each class that implements a parameter validation attribute must derive from this base class.
    /// </summary>
    [AttributeUsage( AttributeTargets.Property )]
    public abstract class CommandLineParameterValidatorAttribute : Attribute
    {
        /// <summary>
        /// When overriden, this method implements the parameter checking.
        /// </summary>
        /// <param name="switchInfo">The switch info instance to verify.</param>
        /// <returns>True if the value is invalid; otherwise false.</returns>
        public abstract bool IsInvalid( Parser.SwitchInfo switchInfo );
    }

    /// <summary>
    /// Used to describe the command line switch in a class that is passed to the Parser class via its constructor.
    /// </summary>
    /// <remarks>
    /// This attribute is used to describe each command line switch in a class the Parser class uses in
    /// it's constructor. Use this attribute to give each property designed to hold a command line switch
    /// a name and a description.
    /// </remarks>
    [AttributeUsage( AttributeTargets.Property )]
    public class CommandLineSwitchAttribute : Attribute
    {
        // These member variables are used to hold the attribute values.
        private bool m_isRequired;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">A keyword name for the command line parameter. Without the forward slash or dash.</param>
        /// <param name="description">A brief description for the command line parameter.</param>
        public CommandLineSwitchAttribute( string name, string description )
            : this( name, description, false )
        {
        }


        /// <summary>
        /// These defaults are always overwritten by the constructor, with null if null is passed.
        /// </summary>
        private string m_name = String.Empty;
        private string m_description = String.Empty;
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">A keyword name for the command line parameter. Without the forward slash or dash.</param>
        /// <param name="description">A brief description for the command line parameter.</param>
        /// <param name="isRequired">If true, this parameter is required to be passed on the command line.</param>
        public CommandLineSwitchAttribute( string name, string description, bool isRequired )
        {
            m_name = name;
            m_description = description;
            // The two-argument constructor chains here with isRequired false.
            m_isRequired = isRequired;
        }

        /// <summary>
        /// Gets the command line switch name.
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// Gets the command line switch description.
        /// </summary>
        public string Description
        {
            get { return m_description; }
        }

        /// <summary>
        /// Returns true if this command line switch is required; otherwise false.
        /// </summary>
        public bool IsRequired
        {
            get { return m_isRequired; }
        }
    }
}
