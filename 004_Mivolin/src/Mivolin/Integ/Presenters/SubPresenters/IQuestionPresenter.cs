using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;

namespace Mivolin.Integ.Presenters.SubPresenters
{
    /// <summary>
    /// Sub-presenter for questions: each ask or answer call receives the main presenter it acts
    /// for, and a retry question is asked from an Error.
    /// </summary>
    public interface IQuestionPresenter
    {
        void AskQuestion(IMainPresenter presenter, IQuestion question);
        void AskRetryQuestion(IMainPresenter presenter, Error error);
        void AnswerQuestion(IMainPresenter presenter, string answer);
        IRetryQuestion CurrentRetryQuestion { set; }
        void StopRequested(Error error);
    }
}
