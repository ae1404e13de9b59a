namespace Mivolin.Common.Security {
    /// <summary>
    /// The HRESULT does not fit in a positive int, so an unchecked cast is required.
    /// </summary>
    public enum CertificateProblem {
        CertCN_NO_MATCH = unchecked((int)0x800b010f),
    }
}
