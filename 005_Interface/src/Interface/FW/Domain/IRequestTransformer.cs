/*
 * Contract that builds a Request from an already loaded INI document.
 */
using Nini.Ini;

namespace Interface.FW.Domain
{
    public interface IRequestTransformer
    {
        Request TransformIniRequest(IniDocument iniDocument);
    }
}
