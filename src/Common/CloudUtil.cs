/*
 * Calls the cloud-storage web API. Each public method passes its method name and URL-encoded extra
 * fields to Post, which puts the encoded key pair in front and sends the form through
 * PublicClass.PostRequest. PostRequest turns any failure into an empty string, so callers see ""
 * both for an empty reply and for a failed request.
 */
using System;
using System.Configuration;
using System.Text;
using System.Net;

namespace Common
{
    // 云存储接口客户端，地址取 appSettings 的 CloudStorageUrl；用 WebUtility 编码（Mono 下 HttpUtility 编码中文会换掉配置系统）
    public class CloudUtil
    {
        public static string BaseUrl
        {
            // This address is used when the setting is absent.
            get { return ConfigurationManager.AppSettings["CloudStorageUrl"] ?? "https://cloudstorageapi.example"; }
        }

        // 该 bucket 的网站备份目录名，失败返回空串
        public static string webBackup(string access, string secret, string bucket)
        {
            return Post("webBackup", access, secret, "&&bucket=" + WebUtility.UrlEncode(bucket));
        }

        // 目录下的文件，"dir/file" 以 ; 分隔；失败时含“获取失败”
        public static string getAllFile(string access, string secret, string folder, string dir)
        {
            return Post("getAllFile", access, secret, "&&folder=" + WebUtility.UrlEncode(folder) + "&&dir=" + WebUtility.UrlEncode(dir));
        }

        private static string Post(string method, string access, string secret, string more)
        {
            string param = String.Format("acccessKey={0}&&secretKey={1}", WebUtility.UrlEncode(access), WebUtility.UrlEncode(secret)) + more;
            return PublicClass.PostRequest(BaseUrl + "/storage/cloudstorage/" + method, param, 5000, Encoding.UTF8, Encoding.UTF8);
        }
    }
}
