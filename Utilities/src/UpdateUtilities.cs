using System;
using System.IO;
using System.Net;
using System.Xml;
namespace Utilities
{
    class UpdateUtilities
    {
        /// <summary>
        /// The caller owns the returned stream and must close it, as DoSaveContent does. On a
        /// WebException, the error is logged, any error response is closed and the exception is
        /// rethrown, with 304 Not Modified handled the same way as other errors.
        /// </summary>
        public Stream loadFromWeb(String url)
        {
            HttpWebResponse response;
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
            request.Proxy = CommonOperations.GetProxy();

            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException exp)
            {
                TraceWrapper.LogException("loadManifest error: " + exp.Message, exp);

                // A failure with no response, such as a name lookup failure, has nothing to close.
                if (exp.Response == null) throw;

                HttpWebResponse resp = (HttpWebResponse)exp.Response;
                if (resp.StatusCode == HttpStatusCode.NotModified)
                {
                    exp.Response.Close();
                    throw;
                }
                exp.Response.Close();
                throw;
            }

            return response.GetResponseStream();
        }

        public String parseLocalManifest(String localManifest, String appName, String tagName)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // A null resolver stops the loader from fetching external DTDs or entities.
                doc.XmlResolver = null;
                doc.Load(localManifest);
                XmlNodeList nodes = doc.GetElementsByTagName("ApplicationName");

                foreach (XmlNode node in nodes)
                {
                    foreach (XmlAttribute attr in node.Attributes)
                        if (attr.InnerText == appName)
                        {
                            foreach (XmlNode child in node.ChildNodes)
                            {
                                if (child.Name == tagName)
                                    return child.InnerXml;
                            }
                        }
                }
            }
            catch (Exception exp)
            {
                TraceWrapper.LogException("parseManifest error: " + exp.Message, exp);
            }

            return "0.0.0.0";
        }
    }
}
