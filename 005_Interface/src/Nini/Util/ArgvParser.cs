#region Usings

using System;
using System.Text.RegularExpressions;
using System.Collections.Specialized;

#endregion

namespace Nini.Util
{
    /// <summary>
    ///     Provides API for parsing command-line arguments in console applications.
    /// </summary>
    public class ArgvParser
    {
        #region Member variables

        private StringDictionary parameters;

        #endregion // Member variables

        #region Public methods

        /// <summary>
        /// 	<para>
        /// 		Constructor. Parses the string.
        /// 	</para>
        /// 	<para>
        /// 		Note: Does not always emit accurate results, as it fails to parse a string.
        /// 	</para>
        /// </summary>
        /// <param name="args">Command-line arguments.</param>
        /// <example>test.exe var1="ter ter" var2="ddd d"</example>
        public ArgvParser( string args )
        { 
            // Matches either a quoted token or a run of non-space characters. The first match is
            // taken as the exe name and skipped.
            Regex r = new Regex("(['\"][^\"]+['\"])\\s*|([^\\s]+)\\s*", RegexOptions.Compiled);
            MatchCollection mc = r.Matches(args);
            // An empty args string gives zero matches, making the size -1, and the constructor
            // throws.
            string[] parameters = new string[mc.Count - 1];

            for (int i = 1 /* skip exe name */; i < mc.Count; i++)
                parameters[i - 1] = mc[i].Value.Trim();

            Extract(parameters);
        }


        /// <summary>
        /// 	<para>
        /// 		Constructor. Parses the array.
        /// 	</para>
        /// 	<para>
        /// 		Note: emits accurate results if Main method args are passed.
        /// 	</para>
        /// </summary>
        /// <param name="args">Command-line arguments.
        /// <para><see cref="ConsoleArguments">Advanced usage.</see></para></param>
        /// <example>test.exe var1="ter ter" var2="ddd d"</example>
        public ArgvParser( string[] args ) 
 		{ 
 			Extract(args); 
 		} 

        /// <summary>
        /// Indexer. Gets parameter by its name.
        /// </summary>
        public string this[string param] { get { return parameters[param]; } }

        #endregion // Public methods

        #region Private methods

        private void Extract(string[] args)
        {
            parameters = new StringDictionary();
            // Accepts "/name", "-name" or "--name", optionally followed by ":" or "=" and a value.
            // For example, "-port=80" gives name "port" and value "80".
            Regex spliter = new Regex ("^([/-]|--){1}(?<name>\\w+)([:=])?(?<value>.+)?$", RegexOptions.Compiled);
            char[] quotes_delimiters = new char[] { '\"', '\'' };

            string current = null;
            foreach (string arg2 in args)
            {
                Match match = spliter.Match(arg2);
                if (match.Success)
                {
                    current = match.Groups["name"].Value;
                    // StringDictionary.Add throws on a repeated name, and it stores keys in
                    // lowercase, so "-A" and "-a" collide.
                    parameters.Add(current, match.Groups["value"].Value.Trim(quotes_delimiters));
                    
                }
                else
                {
                    // An argument without a prefix replaces the value of the most recent named
                    // one; arguments before any name are ignored.
                    if (current != null)
                        parameters[current] = arg2.Trim(quotes_delimiters);
                }
            }
        }

        #endregion // Private methods
    }
}
