using System.Windows.Forms;

namespace Mivolin.Common.Utility {
    /// <summary>
    /// Calls a method on a COM object identified by its program ID.
    /// </summary>
    public interface ICOMCaller {
        void Call(string programID, string methodName, object obj);
    }

}
