using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace SytaVel.SharePoint.Delegation.ExCMCleanUp.CommandLine
{
    /// <summary>
    /// Parses a command line into a switches class whose public properties carry a CommandLineSwitchAttribute.
    /// </summary>
    /// <remarks>
    /// A switch is given as -name or -name:value, by its name or its CommandLineAlias, in any letter case.
    /// The first token of the command line is the program's own path and is never a switch.
    /// </remarks>
    public class Parser
    {
        /// <summary>
        /// Describes one switch of the switches class and the value it received.
        /// </summary>
        public class SwitchInfo
        {
            // These member variables hold the property, its attributes and the value it received.
            private PropertyInfo m_property;
            private CommandLineSwitchAttribute m_attribute;
            private CommandLineAliasAttribute m_alias;
            private object m_value;

            internal SwitchInfo( PropertyInfo property, CommandLineSwitchAttribute attribute, CommandLineAliasAttribute alias )
            {
                m_property = property;
                m_attribute = attribute;
                m_alias = alias;
            }

            /// <summary>
            /// Gets the command line switch name.
            /// </summary>
            public string Name
            {
                get { return m_attribute.Name; }
            }

            /// <summary>
            /// Returns true if this command line switch is required; otherwise false.
            /// </summary>
            public bool IsRequired
            {
                get { return m_attribute.IsRequired; }
            }

            /// <summary>
            /// Gets the value the switch received (true for a bool switch), or null when it received none.
            /// </summary>
            public object InternalValue
            {
                get { return m_value; }
            }

            internal bool Matches( string name )
            {
                return String.Equals( name, Name, StringComparison.OrdinalIgnoreCase )
                    || ( m_alias != null && String.Equals( name, m_alias.Alias, StringComparison.OrdinalIgnoreCase ) );
            }

            /// <summary>
            /// Sets the property on the target; a bool switch is set true, any other takes the value.
            /// </summary>
            /// <returns>False when a switch that needs a value was given none.</returns>
            internal bool SetValue( object target, string value )
            {
                object newValue = value;
                if( m_property.PropertyType == typeof( bool ) )
                {
                    newValue = true;
                }
                else if( String.IsNullOrEmpty( value ) )
                {
                    return false;
                }

                m_property.SetValue( target, newValue, null );
                m_value = newValue;
                return true;
            }
        }

        // These member variables hold the command line, the object to fill and what parsing found.
        private string m_commandLine;
        private object m_target;
        private List<SwitchInfo> m_switches = new List<SwitchInfo>();
        private List<string> m_unhandledSwitches = new List<string>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="commandLine">The whole command line, starting with the program's path.</param>
        /// <param name="classForAutoAttributes">The switches class instance to fill.</param>
        public Parser( string commandLine, object classForAutoAttributes )
        {
            m_commandLine = commandLine;
            m_target = classForAutoAttributes;

            foreach( PropertyInfo property in classForAutoAttributes.GetType().GetProperties() )
            {
                var attribute = (CommandLineSwitchAttribute)Attribute.GetCustomAttribute( property, typeof( CommandLineSwitchAttribute ), false );
                if( attribute != null )
                {
                    var alias = (CommandLineAliasAttribute)Attribute.GetCustomAttribute( property, typeof( CommandLineAliasAttribute ), false );
                    m_switches.Add( new SwitchInfo( property, attribute, alias ) );
                }
            }
        }

        /// <summary>
        /// Gets the switches of the switches class, in the order of its properties.
        /// </summary>
        public SwitchInfo[] Switches
        {
            get { return m_switches.ToArray(); }
        }

        /// <summary>
        /// Gets the names of the switches that matched no property, or that needed a value and got none.
        /// </summary>
        public string[] UnhandledSwitches
        {
            get { return m_unhandledSwitches.ToArray(); }
        }

        /// <summary>
        /// Parses the command line and fills the switches class.
        /// </summary>
        public void Parse()
        {
            List<string> tokens = SplitCommandLine( m_commandLine );

            // Token 0 is the program's path; a token that does not start with a dash is passed over.
            for( int i = 1; i < tokens.Count; i++ )
            {
                if( !tokens[i].StartsWith( "-", StringComparison.Ordinal ) ) continue;

                // The value is everything after the first colon, so a URL keeps its own colons.
                string name = tokens[i].Substring( 1 );
                string value = null;
                int colon = name.IndexOf( ':' );
                if( colon >= 0 )
                {
                    value = name.Substring( colon + 1 );
                    name = name.Substring( 0, colon );
                }

                SwitchInfo info = m_switches.Find( s => s.Matches( name ) );
                if( info == null )
                {
                    m_unhandledSwitches.Add( name );
                }
                else if( !info.SetValue( m_target, value ) )
                {
                    m_unhandledSwitches.Add( info.Name );
                }
            }
        }

        /// <summary>
        /// Splits the command line at spaces outside double quotes and drops the quotes.
        /// </summary>
        private static List<string> SplitCommandLine( string commandLine )
        {
            var tokens = new List<string>();
            var token = new StringBuilder();
            bool inQuotes = false;

            foreach( char c in commandLine )
            {
                if( c == '"' )
                {
                    inQuotes = !inQuotes;
                }
                else if( c == ' ' && !inQuotes )
                {
                    if( token.Length > 0 ) tokens.Add( token.ToString() );
                    token.Clear();
                }
                else
                {
                    token.Append( c );
                }
            }
            if( token.Length > 0 ) tokens.Add( token.ToString() );

            return tokens;
        }
    }
}
