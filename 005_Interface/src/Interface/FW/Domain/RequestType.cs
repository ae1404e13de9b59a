/*
 * Enumerations classifying each request's kind and the kinds of error reported back.
 */
namespace Interface.FW.Domain
{
    public enum RequestType
    {
        Purchase,
        Refund,
        ContinueLastTransaction
    }

    public enum RequestError
    {
        Standard,
        SamePosFileNameReference
    }
}
