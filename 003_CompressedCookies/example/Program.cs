using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace CookieExample
{
    /// <summary>
    /// Runs cookies.ashx in ASP.NET's own runtime, in-process, and plays the browser's part:
    /// set, get with the cookie it was given, delete; through CpCookies, then CpCookiesLzma.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Host host = Host.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site"));
            foreach (string lib in new[] { "deflate", "lzma" })
            {
                string cookie = Show(host, "do=set&value=EURUSD,GBPUSD,USDJPY,AUDUSD&lib=" + lib, null);
                Show(host, "do=get&lib=" + lib, cookie);
                Show(host, "do=delete&lib=" + lib, cookie);
            }
        }

        // Prints the request, the response and its Set-Cookie; returns the cookie as a browser sends it back.
        static string Show(Host host, string query, string cookie)
        {
            string body, setCookie;
            int status = host.Process(query, cookie, out body, out setCookie);
            Console.WriteLine("GET cookies.ashx?" + query + (cookie == null ? "" : "  (Cookie: " + cookie + ")"));
            Console.WriteLine("  " + status + " " + body);
            Console.WriteLine("  Set-Cookie: " + setCookie);
            return setCookie == null ? null : setCookie.Split(';')[0];
        }
    }

    /// <summary>
    /// Lives in the ASP.NET application domain and runs requests there.
    /// </summary>
    public class Host : MarshalByRefObject
    {
        /// <summary>
        /// Lays out the site anew in dir, cookies.ashx and in dir/bin the assemblies it needs, and starts ASP.NET on it.
        /// </summary>
        public static Host Start(string dir)
        {
            string here = AppDomain.CurrentDomain.BaseDirectory;
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(Path.Combine(dir, "bin"));
            File.Copy(Path.Combine(here, "cookies.ashx"), Path.Combine(dir, "cookies.ashx"));
            CopyWithReferences(here, "CookieExample.exe", Path.Combine(dir, "bin"));
            CopyWithReferences(here, "CompressedCookies.dll", Path.Combine(dir, "bin"));
            return (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", dir);
        }

        // Copies the assembly and, from the same folder, the assemblies it references, into bin.
        private static void CopyWithReferences(string here, string name, string bin)
        {
            string file = Path.Combine(here, name);
            if (!File.Exists(file) || File.Exists(Path.Combine(bin, name))) return;
            File.Copy(file, Path.Combine(bin, name));
            foreach (AssemblyName reference in Assembly.LoadFrom(file).GetReferencedAssemblies())
            {
                CopyWithReferences(here, reference.Name + ".dll", bin);
            }
        }

        public int Process(string query, string cookie, out string body, out string setCookie)
        {
            StringWriter output = new StringWriter();
            Request request = new Request(query, cookie, output);
            HttpRuntime.ProcessRequest(request);
            request.Done.WaitOne();
            body = output.ToString();
            setCookie = request.SetCookie;
            return request.Status;
        }
    }

    /// <summary>
    /// A GET of cookies.ashx that sends the Cookie header and keeps the status and Set-Cookie.
    /// </summary>
    class Request : SimpleWorkerRequest
    {
        private string cookie;
        public int Status;
        public string SetCookie;
        public ManualResetEvent Done = new ManualResetEvent(false);

        public Request(string query, string cookie, TextWriter output) : base("cookies.ashx", query, output)
        {
            this.cookie = cookie;
        }

        public override string GetKnownRequestHeader(int index)
        {
            return index == HeaderCookie ? cookie : base.GetKnownRequestHeader(index);
        }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            Status = statusCode;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            if (index == HeaderSetCookie) SetCookie = value;
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            if (name == "Set-Cookie") SetCookie = value;
        }

        public override void EndOfRequest()
        {
            Done.Set();
        }
    }
}
