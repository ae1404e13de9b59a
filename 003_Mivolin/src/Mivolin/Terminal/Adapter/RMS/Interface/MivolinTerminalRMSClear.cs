/*
 * Runs as a COM hook whose dispatch method Process resets the adapter's state for the session the
 * host passes in. Process stores the session object and deletes the cashout totals and processed
 * totals registry keys. It then blanks a receipt variable on the session if a usable index is
 * configured, and returns true once these steps finish. The session is reached only through late
 * binding, so the member names used are resolved at run time against whatever object the host
 * supplies.
 */
using System;
using System.Runtime.InteropServices;
using Mivolin.Common.Utility;
using Mivolin.Terminal.Adapter.RMS.Interface.Utility;
using Microsoft.VisualBasic.CompilerServices;

namespace Mivolin.Terminal.Adapter.RMS.Interface
{
    [ClassInterface(ClassInterfaceType.None)]
    [Microsoft.VisualBasic.ComClass("C13B82D6-7F58-43a6-8B48-A30AB59FA9B5", "EC199D25-B3DE-4e8a-91F4-54CA1486E314", "0E9DA1F4-1005-4a7c-BA46-FDC6E06CB7C2")]
    [ComVisible(true)]
    [Guid("C13B82D6-7F58-43a6-8B48-A30AB59FA9B5")]
    public class MivolinTerminalRMSClear : MivolinTerminalRMSClear._MivolinTerminalRMSClear
    {
        #region Interfaces

        [Guid("EC199D25-B3DE-4e8a-91F4-54CA1486E314")]
        [ComVisible(true)]
        public interface _MivolinTerminalRMSClear
        {
            [DispId(1)]
            bool Process(ref object Session);
        }

        #endregion

        #region fields

        public const string ClassId = "C13B82D6-7F58-43a6-8B48-A30AB59FA9B5";
        public const string InterfaceId = "EC199D25-B3DE-4e8a-91F4-54CA1486E314";
        public const string EventsId = "0E9DA1F4-1005-4a7c-BA46-FDC6E06CB7C2";

        object _session = null;
        public IRegistryEditor RegistryEditor;
        public IRegistryHelper RegistryHelper;

        public log4net.ILog Logger = new NullLogger();
        #endregion fields

        #region Public Methods

        /// <summary>
        /// The registry helpers are created directly. The logger comes from a freshly built
        /// container registered with IoCVB, replacing the null logger the field starts with.
        /// </summary>
        public MivolinTerminalRMSClear()
        {
            RegistryEditor = new RegistryEditor();
            RegistryHelper = new RegistryHelper();

            ContainerBuilder builder = new ContainerBuilder();
            IoCVB.Initialise(builder.Build());
            Logger = IoCVB.Resolve<log4net.ILog>();
        }

        public bool Process(ref object Session)
        {
            Logger.InfoFormat("RMS: MivolinTerminalRMSClear.Process() Hook Received Call");

            // Kept in the field because UpdateSessionVariable_WithConsiderationForC reads the
            // session from here rather than taking it as a parameter.
            _session = Session;
            // clear mivolin registry entries
            RegistryEditor.DeleteKey(RegistryKeysVB.CASHOUT_TOTALS_REGISTRY_LOCATION);
            RegistryEditor.DeleteKey(RegistryKeysVB.TOTALS_PROCESSED_REGISTRY_LOCATION);

            // clear receipts if necessary
            ClearReceipts();
            
            Logger.InfoFormat("RMS: MivolinTerminalRMSClear.Process() Hook Successfully completed");

            return true;
        }

        #endregion Public Methods

        #region Private Methods

        private void ClearReceipts()
        {
            // The index is read from the key's default value. Any read failure yields -1, which
            // the range check below treats as nothing to clear.
            int indexToUpdate = Convert.ToInt32(Math.Round(RegistryHelper.GetIntegerAmount(RegistryKeysVB.RMS_RECEIPT_VARIABLE, -1)));

            // Only indexes 1 through 10 are written: a stored 3 blanks session variable 3, while
            // 0, -1 or 11 leave the session untouched.
            if (indexToUpdate > 0 & indexToUpdate < 11 )
            {
                UpdateSessionVariable_WithConsiderationForC(indexToUpdate, string.Empty);
            }
        }


        private void UpdateSessionVariable_WithConsiderationForC(int index, string value)
        {
            try
            {
                // Sets the indexed property Variable(index) = value on the session.
                NewLateBinding.LateSet(_session, null, "Variable", new object[] { index, value }, null, null);
            }
            catch (Exception ex)
            {
                // If the property set fails, the same member is retried as a late-bound call with
                // both arguments passed by reference. The true copy-back flags let the runtime
                // write changed arguments back into paramArray, and those are then converted into
                // the local parameters.
                ProjectData.SetProjectError(ex);
                object[] paramArray;
                bool[] paramArrayABOSUpdate;

                paramArray = new object[] { index, value };
                paramArrayABOSUpdate = new bool[] { true, true };
                NewLateBinding.LateCall(_session, null, "Variable", paramArray, null, null, paramArrayABOSUpdate, true);
                if (paramArrayABOSUpdate[0])
                {
                    index = (int)Conversions.ChangeType(paramArray[0], typeof(int));
                }

                if (paramArrayABOSUpdate[1])
                {
                    value = (string)Conversions.ChangeType(paramArray[1], typeof(string));
                }
                ProjectData.ClearProjectError();
            }
        }

        #endregion Private Methods
    }
}
