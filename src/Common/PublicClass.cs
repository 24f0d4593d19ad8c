/*
 * Shared helpers: a file logger, checks on Windows service and IIS site state, and the form POST
 * that CloudUtil uses. Every method except GetWebSiteNum returns a fixed result (false or "") on
 * failure instead of throwing.
 */
using System;
using System.DirectoryServices;
using System.IO;
using System.Net;
using System.ServiceProcess;
using System.Text;

namespace Common
{
    // 公共方法：日志、服务与 IIS 站点状态、HTTP 请求
    public class PublicClass
    {
        public static void log(string msg)
        {
            try
            {
                // Appends to log.txt beside the application with a timestamp to the second. Any
                // I/O error is swallowed, so logging cannot break the caller.
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + msg + Environment.NewLine);
            }
            catch
            { }
        }

        public static void setClick(int type, int func)
        {
            log("功能使用：" + type + "-" + func);
        }

        // Windows 服务是否存在且已启动
        public bool IsServiceStart(string name)
        {
            // Reading Status of a service that does not exist throws, so such a name comes back as
            // false.
            try
            {
                using (ServiceController sc = new ServiceController(name))
                {
                    return sc.Status == ServiceControllerStatus.Running;
                }
            }
            catch
            {
                return false;
            }
        }

        // IIS 中该站点名（ServerComment）的站点编号
        public static string GetWebSiteNum(string name)
        {
            // Matches the name against the ServerComment of each IIsWebServer entry and returns
            // that entry's Name, or "" when none matches. Errors opening the metabase are not
            // caught here, though GetSiteEnavaible wraps its call in try.
            foreach (DirectoryEntry site in new DirectoryEntry("IIS://localhost/w3svc").Children)
            {
                if (site.SchemaClassName == "IIsWebServer" && name.Equals(site.Properties["ServerComment"].Value))
                {
                    return site.Name;
                }
            }
            return "";
        }

        // IIS 站点是否存在且运行中（ServerState 2）
        public static bool GetSiteEnavaible(string name)
        {
            try
            {
                string num = GetWebSiteNum(name);
                // An empty number short-circuits to false. A missing ServerState converts to 0 and
                // also gives false.
                return num != "" && Convert.ToInt32(new DirectoryEntry("IIS://localhost/w3svc/" + num).Properties["ServerState"].Value) == 2;
            }
            catch
            {
                return false;
            }
        }

        // POST 表单，返回响应内容；出错或超时返回空串
        public static string PostRequest(string url, string param, int timeout, Encoding requestEncoding, Encoding responseEncoding)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                // The timeout is in milliseconds and bounds both getting the request stream and
                // getting the response.
                request.Timeout = timeout;
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] data = requestEncoding.GetBytes(param);
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                // GetResponse also throws for HTTP error statuses, so those end in the catch and
                // return "" as well.
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), responseEncoding))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                log("请求 " + url + " 失败：" + e.Message);
                return "";
            }
        }
    }
}
