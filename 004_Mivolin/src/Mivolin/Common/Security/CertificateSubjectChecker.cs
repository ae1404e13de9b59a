/*
 * Accepts a certificate subject only when its first CN entry is a wildcard name under the vendor
 * domain.
 */
using System;
using System.Text.RegularExpressions;

namespace Mivolin.Common.Security
{
    public static class CertificateSubjectChecker
    {
        private static readonly Regex EqualsRegex = new Regex("(.*?)=(.*)");
        /// <summary>
        /// Needs a leading asterisk and the domain suffix, so CN=*.api.&lt;domain&gt; passes, while
        /// a plain host name without the asterisk fails.
        /// </summary>
        private static readonly Regex MivolinRegex = new Regex(@"^\*.*?\.mivolin\.com$");

        public static bool IsValidCertificateSubject(string subject)
        {
            return DoesMivolinCertificateMatchResource(RetrieveCN(subject));
        }

        private static bool DoesMivolinCertificateMatchResource(string uri)
        {
            return MivolinRegex.IsMatch(uri);
        }

        private static string RetrieveCN(string subject)
        {
            var splitSubject = subject.Split(',');
            foreach (var subjectPart in splitSubject)
            {
                if (EqualsRegex.IsMatch(subjectPart))
                {
                    var match = EqualsRegex.Match(subjectPart);
                    if (match.Groups[1].Value.Trim() == "CN")
                    {
                        // Spaces around the key are trimmed, but the value is returned as it
                        // stands, so CN= *.x with a leading space fails; with no CN entry the
                        // empty result never matches.
                        return match.Groups[2].Value;
                    }
                    
                }
            }
            return "";
        }
    }
}
