/*
 * Gathers helpers around the system-settings record keyed "sys1001": reading cloud credentials,
 * checking login state and SSL coverage, opening a management URL and restoring a site from a zip.
 * readBindUser joins access, secret and cloud user name into one ';'-separated string that getBkt
 * splits again; getBkt then calls UserIsExists, which posts the keys to the cloud service, before
 * listing backup files. Site data comes from BLLSiteClass or, when W3SVC runs, from the IIS
 * metabase. Most failures become Chinese status strings, "false" or empty results instead of
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Model;
using DAL;
using System.DirectoryServices;
using Common;
using System.Diagnostics;

namespace BLL
{
    /// <summary>
    /// 返回站点列表业务处理类
    /// </summary>
    public class GetSysClass
    {

        /// <summary>
        /// 返回站点列表验证
        /// </summary>
        /// <returns></returns>
        public static List<T_SystemSet> GetSysData()
        {


            try
            {
                T_SystemSet sys = BLLSystemSetClass.GetEntityByID("sys1001");
                List<T_SystemSet> listsys = new List<T_SystemSet>();
                // The list holds exactly one entry, the lookup's result, even when that result is
                // null; only an exception yields a null list.
                listsys.Add(sys);

                return listsys;
            }
            catch (Exception e)
            {
                PublicClass.log("返回站点列表时：" + e.Message);
                return null;

            }





        }

        /// <summary>
        /// T_SystemSet中读取access secret
        /// </summary>
        /// <returns></returns>
        public static string readBindUser()
        {
            // Stays empty unless all three fields are set, and also when the lookup throws, since
            // the catch swallows it; a null record throws on the field access and lands there too.
            string bindUser = "";
            try
            {
                T_SystemSet sys = BLLSystemSetClass.GetEntityByID("sys1001");
                if (!string.IsNullOrEmpty(sys.sys_access) && !string.IsNullOrEmpty(sys.sys_secret) && !string.IsNullOrEmpty(sys.clouduname))
                {
                    // Example: access "a", secret "s", user "u" gives "a;s;u", the format getBkt
                    // splits into three parts.
                    bindUser = sys.sys_access + ";" + sys.sys_secret + ";"+sys.clouduname;
                }
            }
            catch
            { }
            return bindUser;
        }


        /// <summary>
        /// Unzips newfilepath into the site's folder and returns a status text: "还原成功" on success,
        /// "还原失败" when UnZip returns false, or the exception message.
        /// </summary>
        public static string ReplaceFile(string filename, string newfilepath)
        {
            PublicClass.setClick(2, 10);
            try
            {
                string path = "";
                // With W3SVC running, the path comes from the IIS metabase entry whose number
                // GetWebSiteNum derives from filename; otherwise from the stored site record.
                if (new PublicClass().IsServiceStart("W3SVC"))
                {
                    string websiteNum = PublicClass.GetWebSiteNum(filename);

                    using (DirectoryEntry dir = new DirectoryEntry(string.Format("IIS://localhost/w3svc/{0}", websiteNum)))
                        path = DalSiteClass.GetWebsitePhysicalPath(dir);
                }
                else
                {
                    T_Site site = BLLSiteClass.GetSiteBySName(filename);
                    if (site != null)
                    {
                        // If no record matches, path stays empty and UnZip still runs with that
                        // empty target.
                        path = site.sitepath;
                    }
                }

                if (ZipClass.UnZip(newfilepath, path))
                {
                    return "还原成功";
                }
                else
                {
                    return "还原失败";
                }

            }
            catch (Exception e)
            {
                return e.Message;
            }

        }

        /// <summary>
        /// True only when the record exists and access, secret, cloud user name and cloud password
        /// are all non-empty; any exception is logged and yields false.
        /// </summary>
        public static Boolean Islogin()
        {
            try
            {
                T_SystemSet sys = BLLSystemSetClass.GetEntityByID("sys1001");
                if (sys != null)
                {
                    if (!string.IsNullOrEmpty(sys.sys_access) && !string.IsNullOrEmpty(sys.sys_secret) && !string.IsNullOrEmpty(sys.clouduname))
                    {
                        if (!string.IsNullOrEmpty(sys.cloudupwd))
                        {
                            return true;
                        }

                    }
                }
            }
            catch (Exception e)
            {
                PublicClass.log("获取会员信息异常：" + e.Message);
            }
            return false;
        }

        /// <summary>
        /// 检测是否已开始SSL
        /// </summary>
        /// <param name="sitename"></param>
        /// <param name="sitedns"></param>
        /// <returns></returns>
        public static string IsOpenToSSL(string sitename, string sitedns)
        {
            try
            {
                string bareDns = sitedns;
                T_Site site = BLLSiteClass.GetSiteBySName(sitename);
                if (site != null)
                {
                    if (sitedns.Contains("www."))
                    {
                        if (sitedns.Substring(0, 4) == "www.")
                        {
                            string[] dnsParts = sitedns.Split('.');
                            // sslzsdz is split before the emptiness check below, so a null value
                            // throws here and the catch returns "false".
                            string[] sslParts = site.sslzsdz.Split('.');
                            if (dnsParts.Length > 2 && sslParts.Length == 3)
                            {
                                bareDns = bareDns.Substring(sitedns.IndexOf(".") + 1);
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(site.sslzsdz) && (site.sslzsdz.Contains(sitedns) || site.sslzsdz.Contains(bareDns)))
                    {
                        return "true";
                    }
                }
            }
            catch (Exception e)
            {
                PublicClass.log("检测是否已开始SSL异常：" + e.Message);
            }
            return "false";
        }

        /// <summary>
        /// 获取并打开站点管理地址
        /// </summary>
        /// <returns></returns>
        public static string getUrl()
        {
            // Returned unchanged, with nothing opened, when GetSiteEnavaible("ServerHelper") is
            // true or the record is missing.
            string url = "javascript:void(0);";
            if (!PublicClass.GetSiteEnavaible("ServerHelper"))
            {
                T_SystemSet sys = BLLSystemSetClass.GetEntityByID("sys1001");
                if (sys != null)
                {
                    string sys_serdns = sys.sys_serdns;//注册站点域名ServerHelper
                    string sys_serip = sys.sys_serip;//注册站点地址IP
                    string sys_serport = sys.sys_serport;//注册站点端口
                    if (!string.IsNullOrEmpty(sys_serdns))
                    {
                        url = "http://" + sys_serdns + ":" + sys_serport;
                    }
                    else if (!string.IsNullOrEmpty(sys_serip))
                    {
                        url = "http://" + sys_serip + ":" + sys_serport;
                    }
                    else {
                        url = "http://localhost:" + sys.sys_serport;
                    }
                    // Process.Start hands the URL to the shell to open before it is returned.
                    Process.Start(url);
                }
            }
            return url;
        }

        /// <summary>
        /// 验证
        /// </summary>
        /// <returns></returns>
        public static string UserIsExists()
        {
            // The keys are sent only when access, secret and cloud user name are all set;
            // otherwise empty strings are URL-encoded and posted.
            T_SystemSet sys = BLLSystemSetClass.GetEntityByID("sys1001");
            string access = "";
            string secret = "";
            if (!string.IsNullOrEmpty(sys.sys_access) && !string.IsNullOrEmpty(sys.sys_secret) && !string.IsNullOrEmpty(sys.clouduname))
            {
                access = sys.sys_access;
                secret = sys.sys_secret;
            }



            access = System.Web.HttpUtility.UrlEncode(access);
            secret = System.Web.HttpUtility.UrlEncode(secret);

            string url = string.Format("{0}/storage/cloudstorage/checkKey", CloudUtil.BaseUrl);
            string param = String.Format("acccessKey={0}&&secretKey={1}", access, secret);
            // An empty reply is reported as a timeout; a non-empty one must be JSON whose result
            // field "0" means the keys were accepted.
            string reply = PublicClass.PostRequest(url, param, 5000, System.Text.Encoding.UTF8, System.Text.Encoding.UTF8);
            if (!string.IsNullOrEmpty(reply))
            {
                ResultObject result = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultObject>(reply);
                if (result.result == "0")
                {
                    // getBkt compares these exact return strings, so changing the text here breaks
                    // its branching.
                    return "验证成功";
                }
                else
                {
                    return "验证失败";
                }
            }
            else
            {
                return "请求云存储超时";
            }

        }

        public static string getBkt(string db)
        {
            string access = null;
            string secret = null;
            string bucket = null;
            try
            {
                string bindUser = readBindUser();
                // An empty binding splits into a single part, so reading parts[1] throws and the
                // catch returns an empty string.
                string[] parts = bindUser.Split(';');
                if (parts == null)
                {
                    return "";
                }
                else
                {
                    access = parts[0];
                    secret = parts[1];
                    // The third part, the cloud user name from readBindUser, is used as the
                    // bucket.
                    bucket = parts[2];
                }

            }
            catch (Exception)
            {
                return "";
            }
            // UserIsExists rereads the record and posts the keys again rather than using the
            // values parsed above.
            string check = UserIsExists();
            if (check == "验证成功")
            {
                string dirs = "";
                string folder = CloudUtil.webBackup(access, secret, bucket);
                string all = CloudUtil.getAllFile(access, secret, folder, db + "数据库备份");
                if (string.IsNullOrEmpty(folder))
                {
                    return "";
                }

                if (all != null)
                {
                    // A reply containing "获取失败" leaves dirs empty, so the result is just folder
                    // plus "#".
                    if (all.IndexOf("获取失败") < 0)
                    {

                        // Each entry keeps the text after its first '/', so "x/a.bak;x/b.bak"
                        // becomes "a.bak;b.bak" once the trailing ';' is cut.
                        string[] moreFile = all.Split(';');

                        foreach (string path in moreFile)
                        {
                            dirs += path.Substring(path.IndexOf("/") + 1) + ";";
                        }
                        dirs = dirs.Substring(0, dirs.Length - 1);
                    }
                }
                // Result format is folder, "#", then the ';'-separated names, for example
                // "f#a.bak;b.bak".
                return folder + "#" + dirs;
            }
            else if (check == "验证失败")
            {
                return "请单击用户名重新登录";
            }
            else
            {
                return "请求云存储超时";
            }
        }
    }
}
