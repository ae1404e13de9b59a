/*
 * Creates a COM object from its ProgID and calls one named method on it by late binding, passing
 * the single object as the only argument.
 */
using System;
using System.Reflection;
using log4net;

namespace Mivolin.Common.Utility
{
    [CoverageEx]
    public class COMCaller: ICOMCaller
    {
        /// <summary>
        /// Logging goes to NullLogger.Instance until the write-only Logger property is set.
        /// </summary>
        private ILog _logger = NullLogger.Instance;

        public ILog Logger
        {
            set { _logger = value; }
        }
        
        public void Call(string programID, string methodName, object obj)
        {
            object[] args = new[] { obj };

            try
            {
                // Create the COM class type
                var type = Type.GetTypeFromProgID(programID);

                // Create an instance of type programID
                var comObject = Activator.CreateInstance(type);

                _logger.InfoFormat("Calling COM method: {0}", methodName);
                // Call COM method using Late-binding with the parameters (in args)
                type.InvokeMember(methodName, BindingFlags.InvokeMethod, null, comObject, args);

                _logger.InfoFormat("Call to COM method: {0} was succesful", methodName);
            }
                // If COM call throws exception ...
            catch (Exception e)
            {
                // Every failure is logged at Info and not rethrown, including an unknown ProgID,
                // where type is null so CreateInstance throws; callers cannot tell success from
                // failure.
                _logger.InfoFormat("Call to COM method: {0} was not succesful. ({1})", methodName, e.Message);
            }
        }
    }
}
