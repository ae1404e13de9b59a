/*
 * Names a certificate error code; unchecked lets the high-bit hex constant become a negative int.
 */
namespace Mivolin.Common.Security
{
    public enum CertificateProblem
    {
        CertCN_NO_MATCH = unchecked((int)0x800B010F)
    }
}
