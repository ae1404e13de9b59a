/*
 * Turns a request file path into a Request in three fixed steps: load it as an INI document,
 * validate it, then transform it. Validation runs before transformation, so the transformer only
 * sees documents the validator accepted. Only load failures are converted here; validator and
 * transformer exceptions pass through unchanged.
 */
using System;
using Nini.Ini;

namespace Interface.FW.Domain
{
    public class RequestFileParser : IRequestFileParser
    {
        private readonly IRequestTransformer _requestTransformer;
        private readonly IRequestValidator _requestValidator;

        public RequestFileParser(IRequestValidator requestValidator, IRequestTransformer requestTransformer)
        {
            _requestValidator = requestValidator;
            _requestTransformer = requestTransformer;
        }

        public Request ParseRequest(string filePath)
        {
            IniDocument requestDocument = OpenIniDocument(filePath);
            _requestValidator.ValidateDocument(requestDocument);
            Request request = _requestTransformer.TransformIniRequest(requestDocument);

            return request;
        }

        /// <summary>
        /// Any exception from loading becomes a RequestException with a fixed message, so the
        /// original cause is not passed on to the caller.
        /// </summary>
        private IniDocument OpenIniDocument(string filePath)
        {
            IniDocument requestDocument;

            try
            {
                requestDocument = new IniDocument(filePath);
            }
            catch (Exception)
            {
                throw new RequestException("Request file could not be opened. Or was malformed.");
            }

            return requestDocument;
        }
    }
}
