using System;
using System.IO;
using System.Text;
using System.Xml;

namespace CSharpExample
{
    static class AdditionalDataUtility
    {
        /// <summary>
        /// Generates a formatted string from an XML document received via Extra Data.
        /// This is primarily used for debugging purposes.
        /// </summary>
        /// <param name="additionalDataXml">XML produced from Transaction.GetExtraData method.</param>
        /// <returns>A string which displays the XML elements and their values.</returns>
        public static string AdditionalDataXmlToFormattedString(String additionalDataXml)
        {
            var resultStringBuilder = new StringBuilder();
            using (var reader = XmlReader.Create(new StringReader("<wrapper>" + additionalDataXml +  "</wrapper>")))
            {
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                bool notWrapper = !"wrapper".Equals(reader.Name);
                                if (notWrapper)
                                {
                                    resultStringBuilder.Append(reader.Name + " : ");
                                }
                            }
                            break;
                        case XmlNodeType.Text:
                            resultStringBuilder.Append(reader.Value);
                            break;
                        case XmlNodeType.EndElement:
                            resultStringBuilder.Append(Environment.NewLine);
                            break;
                    }
                }
            }

            return resultStringBuilder.ToString();
        }
    }
}
