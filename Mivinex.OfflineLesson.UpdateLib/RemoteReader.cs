/*
 * Fetches an update description as XML and turns it into a Result. The Uri overload downloads the
 * text and passes it to the string overload, which reads the flag and url children of the root
 * element. Any failure in either step returns null instead of throwing.
 */
using System;
using System.Net;
using System.Xml;

namespace Mivinex.OfflineLesson.UpdateLib
{
    public class RemoteReader
    {
        public Result Read(Uri xmlUrl)
        {
            // Uses the same proxy and default-credential setup as the download dialog.
            var client = new WebClient { Proxy = WebRequest.GetSystemWebProxy() };
            client.Proxy.Credentials = CredentialCache.DefaultCredentials;
            client.Credentials = CredentialCache.DefaultCredentials;
            client.Headers.Add("Content-Type", "text/xml");

            try
            {
                //下载文件成功
                var xmlContent = client.DownloadString(xmlUrl);

                return this.Read(xmlContent);
            }
            catch (Exception)
            {
                // Network errors and parse errors both collapse to null, so callers cannot tell
                // them apart.
                return null;
            }
        }

        public Result Read(string xmlContent)
        {
            //返回结果
            bool flag = false;

            //下载路径
            string url = @"";
            try
            {
                //解析XML
                var doc = new XmlDocument { XmlResolver = null };
                // XmlResolver is null, so external DTDs and entities are not fetched while
                // loading.
                doc.LoadXml(xmlContent);

                //获取根节点
                var root = doc.DocumentElement;
                if (root != null && root.ChildNodes.Count > 0)
                {
                    foreach (XmlNode node in root.ChildNodes)
                    {
                        // Names are compared in lower case and unknown elements are ignored. A
                        // repeated element overwrites the earlier one, and a missing one leaves
                        // false or an empty string. For example, <r><Flag>true</Flag></r> gives
                        // Flag true and Url "".
                        switch (node.Name.ToLower())
                        {
                            case "flag":
                                // bool.Parse accepts only true or false; any other text, such as
                                // "1", throws and makes the whole result null.
                                flag = bool.Parse(node.InnerText.Trim());
                                break;
                            case "url":
                                url = node.InnerText;
                                break;
                        }
                    }
                }

                //返回结果
                return new Result
                           {
                               Flag = flag,
                               Url = url,
                           };
            }
                //解析错误
            catch (Exception)
            {
            }

            return null;
        }
    }
}
