using Mivolin.Integ.Domain;

namespace Mivolin.Integ
{
    /// <summary>
    /// Event handler delegate that receives the Question being asked.
    /// </summary>
    public delegate void QuestionAskedEventHandler(Question question);
}
