// Stand-in for the occupations web service, which can't be had here: an HttpListener answering
// "occupations?start=…;end=…;" and "occupations/{code}/details/tasks" with the XML the UI's ONET
// classes read, from the small data file occupations.xml beside it. Basic credentials are required.
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace SkillPro.Services
{
    public class OccupationsService
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly XElement data;
        private readonly string basePath;

        /// <summary>
        /// Starts answering under the prefix (for example http://127.0.0.1:8732/ws/online/).
        /// </summary>
        public OccupationsService(string prefix, string dataFile)
        {
            data = XElement.Load(dataFile);
            basePath = new Uri(prefix).AbsolutePath;
            listener.Prefixes.Add(prefix);
            listener.Start();
            listener.BeginGetContext(Answer, null);
        }

        private void Answer(IAsyncResult result)
        {
            HttpListenerContext context = listener.EndGetContext(result);
            listener.BeginGetContext(Answer, null);

            string[] path = context.Request.Url.AbsolutePath.Substring(basePath.Length).Trim('/').Split('/');
            string authorization = context.Request.Headers["Authorization"];
            XElement answer = null;
            if (authorization == null || !authorization.StartsWith("Basic "))
            {
                context.Response.StatusCode = 401;
            }
            else if (path.Length == 1 && path[0] == "occupations")
            {
                answer = new XElement("occupations", data.Elements("occupation").Select(o =>
                    new XElement("occupation", new XAttribute("href", o.Element("code").Value), o.Element("code"), o.Element("title"))));
            }
            else if (path.Length == 4 && path[0] == "occupations" && path[2] == "details" && path[3] == "tasks")
            {
                XElement occupation = data.Elements("occupation").FirstOrDefault(o => o.Element("code").Value == path[1]);
                if (occupation == null)
                    context.Response.StatusCode = 404;
                else
                    answer = new XElement("tasks", occupation.Elements("task"));
            }
            else
            {
                context.Response.StatusCode = 404;
            }

            byte[] body = Encoding.UTF8.GetBytes(answer == null ? "<error>" + context.Response.StatusCode + "</error>" : answer.ToString());
            context.Response.ContentType = "application/xml";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
