/*
 * Exception type that carries only a message string and adds no further state.
 */
using System;

namespace Mivolin.Integ
{     
    public class ConfigurationFailureException : Exception
    {
         
        public ConfigurationFailureException(String message)
            : base(message)
        {
        }
    }
}
