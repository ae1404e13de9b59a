/*
 * Exposes tip completion to COM clients under a fixed GUID through ITerminalAdapterTipping. A call
 * builds a TipCompletionRequest, logs it, has the completion presenter carry it out, wraps the
 * response in a TipCompletionResult and logs that result, which is the same sequence the tab
 * adapter follows. The constructor sets up the presenter by building an IoC container, so the
 * presenter exists before any tip call.
 */
using Mivolin.Integ.Common.Settings;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Presenters;
using System.Runtime.InteropServices;

namespace Mivolin.Integ
{
    [Guid("D7B576ED-9C12-4623-AE66-43F5922E5D9E")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class TerminalAdapterTipping : ITerminalAdapterTipping
    {
        #region Private Variables

        private ICompletionPresenter _presenter;
        private IAPILog _logger;
        private IAPILog Logger
        {
            get
            {
                // Created on first use, so a logger is built only when a tip is actually
                // completed.
                if (_logger == null)
                    _logger = new APILogger();

                return _logger;
            }
        }

        #endregion

        #region Constructors

        public TerminalAdapterTipping()
        {
            // COM creates objects through this parameterless constructor, so the container and
            // presenter are set up here.
            InitialisePresenter();
        }

        #endregion        

        #region ITerminalAdapterTipping Members

        public ITipCompletionResult CompleteTip(string tipCompletionReference, int tipAmount)
        {
            // Forwards with empty merchant and terminal IDs, so the request reports that no
            // merchant information was supplied.
            return CompleteTipMidTid(tipCompletionReference, tipAmount, string.Empty, string.Empty);
        }
        
        /// <summary>
        /// Unlike in the tab adapter, the merchant and terminal IDs come after the reference and
        /// the amount here.
        /// </summary>
        public ITipCompletionResult CompleteTipMidTid(string tipCompletionReference, int tipAmount, string merchantID, string terminalID)
        {
            var request = new TipCompletionRequest(tipCompletionReference, tipAmount, merchantID, terminalID);

            Logger.LogCompletionRequest(request);
            
            // If this throws, the request has been logged but no response is logged, and the
            // exception reaches the caller.
            CompletionResponse response = _presenter.CompleteRequest(request);

            ITipCompletionResult returnValue = new TipCompletionResult(response);

            Logger.LogCompletionResponse(returnValue, request);

            return returnValue;
        }        

        #endregion

        #region Private Methods       

        private void InitialisePresenter()
        {
            var windsorContainer = new ContainerBuilder().Build();
            // Runs on every construction; IoC has to be initialised here before the presenter is
            // resolved on the next line.
            Mivolin.Common.Utility.IoC.Initialise(windsorContainer);

            _presenter = Mivolin.Common.Utility.IoC.ResolvePresenter<CompletionPresenter>(this);
        }

        #endregion
    }
}
