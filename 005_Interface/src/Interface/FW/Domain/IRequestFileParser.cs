/*
 * Contract that turns a request file path into a Request.
 */
namespace Interface.FW.Domain
{
    public interface IRequestFileParser
    {
        Request ParseRequest(string filePath);
    }
}
