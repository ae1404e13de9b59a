/*
 * Contract that reports, as a bool, whether a loaded INI document passes validation.
 */
using Nini.Ini;

namespace Interface.FW.Domain
{
    public interface IRequestValidator
    {
        bool ValidateDocument(IniDocument iniDocument);
    }
}
