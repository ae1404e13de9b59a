/*
 * COM-visible question with its text, an error-state flag, and its possible answers, either as an
 * array or as one comma-delimited string.
 */
using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain
{
    [Guid("0992F999-7A73-4822-AAEC-89785236C553")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IQuestion
    {
        string GetText();

        bool IsInErrorState();

        string[] GetAnswers();

        string GetAnswersCommaDelimited();
    }
}
