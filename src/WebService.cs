/*
 * Calls the NAV server's SystemService over SOAP to fetch the server's company names. The
 * constructor points the proxy at a URL and sends the current Windows user's credentials.
 * GetCompanies wraps the raw Companies call's array in a list.
 */
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace NavXtender
{
    //client of the NAV server's SystemService web service
    [WebServiceBinding(Name = "SystemService_Binding", Namespace = Urn)]
    public class WebService : SoapHttpClientProtocol
    {
        private const string Urn = "urn:microsoft-dynamics-schemas/nav/system/";

        public WebService(string url)
        {
            Url = url;
            UseDefaultCredentials = true;
        }

        //names of the server's companies
        public List<string> GetCompanies()
        {
            return new List<string>(Companies());
        }

        [SoapDocumentMethod(Urn + ":Companies", RequestNamespace = Urn, ResponseNamespace = Urn,
            ResponseElementName = "Companies_Result", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("return_value")]
        public string[] Companies()
        {
            // Invoke returns the return value first; the attributes above map each return_value
            // element inside Companies_Result into this array.
            return (string[])Invoke("Companies", new object[0])[0];
        }
    }
}
