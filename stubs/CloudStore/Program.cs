// Replacement for the outside cloud-storage web API that GetSysClass.UserIsExists and Common.CloudUtil call.
// Usage: mono CloudStore.exe <port> <accounts file: "access secret bucket" lines> <folder>; web backups: <folder>/<bucket>_webbackup
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

class CloudStore
{
    static void Main(string[] args)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://localhost:" + args[0] + "/storage/cloudstorage/");
        listener.Start();
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd().Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) form[pair.Substring(0, eq)] = WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            string Get(string key) => form.ContainsKey(key) ? form[key] : "";
            string[] account = File.ReadAllLines(args[1]).Select(l => l.Split(' '))
                .FirstOrDefault(a => a.Length == 3 && a[0] == Get("acccessKey") && a[1] == Get("secretKey"));
            string folder = account == null ? null : account[2] + "_webbackup";
            string answer = "";
            switch (ctx.Request.Url.Segments.Last())
            {
                case "checkKey":
                    answer = account != null ? "{\"result\":\"0\"}" : "{\"result\":\"1\"}";
                    break;
                case "webBackup":
                    if (account != null && account[2] == Get("bucket"))
                    {
                        Directory.CreateDirectory(Path.Combine(args[2], folder));
                        answer = folder;
                    }
                    break;
                case "getAllFile":
                    string dir = Path.Combine(args[2], Get("folder"), Get("dir"));
                    answer = folder == Get("folder") && Directory.Exists(dir)
                        ? string.Join(";", Directory.GetFiles(dir).Select(f => Get("dir") + "/" + Path.GetFileName(f)))
                        : "获取失败";
                    break;
            }
            byte[] data = Encoding.UTF8.GetBytes(answer);
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }
    }
}
