/*
 * Exposes tab closing and voiding to COM clients under a fixed GUID, with no class interface of
 * its own, so callers go through ITerminalAdapterTabCompletion. Each public method builds a
 * CloseTabRequest or VoidTabRequest, using empty merchant and terminal IDs when the caller gives
 * none. It passes the request through one private routine that logs it, asks the completion
 * presenter to carry it out, wraps the response in a TabCompletionResult and logs that result. The
 * constructor builds the IoC container and resolves the presenter before any request can be made.
 */
using System.Runtime.InteropServices;
using Mivolin.Integ.Common.Settings;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Presenters;

namespace Mivolin.Integ
{
    [Guid("F9CC7A20-1CB9-44BF-BDA5-F2633403478C")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class TerminalAdapterTabCompletion : ITerminalAdapterTabCompletion
    {
        #region Private Variables

        private ICompletionPresenter _presenter;
        private IAPILog _logger;

        #endregion

        #region Constructors

        public TerminalAdapterTabCompletion()
        {
            // COM creates objects through this parameterless constructor, so the container and
            // presenter are set up here.
            InitialisePresenter();
        }

        #endregion        

        #region ITerminalAdapterTabCompletion Members

        public ITabCompletionResult CloseTab(string tabCompletionReference, int tabAmount)
        {            
            // Empty IDs make MerchantInformationSupplied false on the request.
            return RequestCompletionFromPresenter(new CloseTabRequest(tabCompletionReference, tabAmount, string.Empty, string.Empty));            
        }

        /// <summary>
        /// The merchant and terminal IDs come first here, while the request constructor takes them
        /// last.
        /// </summary>
        public ITabCompletionResult CloseTabMidTid(string merchantID, string terminalID, string tabCompletionReference, int tabAmount)
        {
            return RequestCompletionFromPresenter(new CloseTabRequest(tabCompletionReference, tabAmount, merchantID, terminalID));
        }
        
        public ITabCompletionResult VoidTab(string tabCompletionReference)
        {
            return RequestCompletionFromPresenter(new VoidTabRequest(tabCompletionReference, string.Empty, string.Empty));
        }

        public ITabCompletionResult VoidTabMidTid(string merchantID, string terminalID, string tabCompletionReference)
        {
            return RequestCompletionFromPresenter(new VoidTabRequest(tabCompletionReference, merchantID, terminalID));
        }

        #endregion

        #region Private Methods        

        /// <summary>
        /// If the presenter throws, the request has been logged but no response is logged, and the
        /// exception reaches the COM caller.
        /// </summary>
        private ITabCompletionResult RequestCompletionFromPresenter(CompletionRequest request)
        {
            Logger.LogCompletionRequest(request);

            CompletionResponse response = _presenter.CompleteRequest(request);

            ITabCompletionResult returnValue = new TabCompletionResult(response);

            Logger.LogCompletionResponse(returnValue, request);
            
            return returnValue;
        }

        private IAPILog Logger
        {
            get
            {
                // Created on first use, so a logger is built only when a request is actually made.
                if (_logger == null)
                    _logger = new APILogger();

                return _logger;
            }
        }

        private void InitialisePresenter()
        {
            // Runs on every construction; IoC has to be initialised here before the presenter is
            // resolved on the next line.
            var windsorContainer = new ContainerBuilder().Build();
            Mivolin.Common.Utility.IoC.Initialise(windsorContainer);

            _presenter = Mivolin.Common.Utility.IoC.ResolvePresenter<CompletionPresenter>(this);
        }

        #endregion
    }
}
