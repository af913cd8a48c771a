/*
 * Client proxy for a SOAP 1.1 web service. Each public method sends one document-style call
 * through SoapHttpClientProtocol.Invoke, naming the operation and passing its arguments in order,
 * and casts the first returned value to string. Every method carries SPSecuritySoapValue as a SOAP
 * header, so callers set that field, along with Url, before calling.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace ZenbeNia.Web.Client.SPWeb
{
    /// <summary>
    /// 中间件 Web 服务 Server.asmx 的代理 (SOAP 1.1)
    /// </summary>
    [WebServiceBinding(Name = "ServerSoap", Namespace = Server.NS)]
    public class Server : SoapHttpClientProtocol
    {
        public const string NS = "http://tempuri.org/";

        /// <summary>
        /// The SoapHeader attributes refer to this field by name, so renaming it breaks that link.
        /// Whatever it holds at call time is serialized into the request header.
        /// </summary>
        public SPSecuritySoap SPSecuritySoapValue;

        [SoapHeader("SPSecuritySoapValue")]
        [SoapDocumentMethod(NS + "GetDateTime", RequestNamespace = NS, ResponseNamespace = NS)]
        public string GetDateTime()
        {
            // Invoke returns the response values as an object array, and element 0 is the
            // operation's return value.
            return (string)Invoke("GetDateTime", new object[0])[0];
        }

        [SoapHeader("SPSecuritySoapValue")]
        [SoapDocumentMethod(NS + "WebMethod", RequestNamespace = NS, ResponseNamespace = NS)]
        public string WebMethod(string param)
        {
            return (string)Invoke("WebMethod", new object[] { param })[0];
        }

        [SoapHeader("SPSecuritySoapValue")]
        [SoapDocumentMethod(NS + "WebDownload", RequestNamespace = NS, ResponseNamespace = NS)]
        public string WebDownload(string param)
        {
            return (string)Invoke("WebDownload", new object[] { param })[0];
        }

        [SoapHeader("SPSecuritySoapValue")]
        [SoapDocumentMethod(NS + "WebUpload", RequestNamespace = NS, ResponseNamespace = NS)]
        public string WebUpload(string param, string content)
        {
            return (string)Invoke("WebUpload", new object[] { param, content })[0];
        }

        /// <summary>
        /// 返回 "长度 MD5" ; clone: 重新生成压缩包
        /// </summary>
        [SoapHeader("SPSecuritySoapValue")]
        [SoapDocumentMethod(NS + "HttpDownload", RequestNamespace = NS, ResponseNamespace = NS)]
        public string HttpDownload(string posid, string zip, bool clone, string param)
        {
            return (string)Invoke("HttpDownload", new object[] { posid, zip, clone, param })[0];
        }
    }

    /// <summary>
    /// SOAP 头: 校验串与用户
    /// </summary>
    [XmlRoot(Namespace = Server.NS)]
    public class SPSecuritySoap : SoapHeader
    {
        public string ValidString;
        public string UserID;
        public string Password;
    }
}
