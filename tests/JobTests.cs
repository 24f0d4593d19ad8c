/*
 * Integration tests that call BLL methods unqualified through the static usings. The constructor
 * empties T_Site, T_User and T_UserOperte in both stores and resets the settings row, so each test
 * starts clean. Parallel runs are disabled because every test shares those tables. Add, Bind and
 * Edit are the shared steps for creating a site, writing settings and changing one field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using BLL;
using Common;
using DAL;
using Model;
using Xunit;
using static BLL.BLLSiteClass;
using static BLL.GetSysClass;
using static BLL.BLLUserClass;
using static BLL.BLLUserOperteClass;
using static BLL.BLLSystemSetClass;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, through BLL against the MariaDB stores and the stand-ins in stubs/
public class JobTests : IDisposable
{
    /// <summary>
    /// A fresh temp folder for each test, because xUnit builds a new instance per test; Dispose
    /// deletes it.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
    /// <summary>
    /// The test output folder with a trailing slash. CloudStore.exe and the stubs folder are found
    /// relative to it.
    /// </summary>
    static readonly string bin = Path.GetDirectoryName(typeof(JobTests).Assembly.Location) + "/";
    Process cloud;

    public JobTests()
    {
        // T_SystemSet is not cleared, only rewritten by Bind, so tests that read it back need row
        // sys1001 to already exist in the main store.
        foreach (string store in new[] { SqlHelper.MainStore, SqlHelper.SecondStore })
            SqlHelper.ExecuteIn(store, "DELETE FROM T_Site; DELETE FROM T_User; DELETE FROM T_UserOperte");
        Bind("", "", "", "");
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        if (cloud != null && !cloud.HasExited) cloud.Kill();
        // OpenManagementUrl moves the working folder into dir, so it is moved back before dir is
        // deleted.
        Environment.CurrentDirectory = bin;
        Directory.Delete(dir, true);
    }

    static int Add(string name, string uname = "org", string port = "80", bool edit = false)
    {
        return edit ? SiteEdit("", name, port, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "")
            : AddSite("", name, port, name, "www." + name, "/www/" + name, "1", "", "", "", "", "", "", "", "", uname, "", "", "", "", "", "", "");
    }

    static void Bind(string access, string secret, string bucket, string pwd, string dns = "", string ip = "")
    {
        // Overwrites settings row sys1001 with the given values, and with port 8080 every time.
        ModifySystemSet(new T_SystemSet { id = "sys1001", sys_access = access, sys_secret = secret, clouduname = bucket, cloudupwd = pwd, sys_serdns = dns, sys_serip = ip, sys_serport = "8080" });
    }

    static T_Site Edit(string name, Action<T_Site> change)
    {
        // A missing name gives null, and change then throws. The assert fails unless ModifySite
        // reports success, and the site is then read back fresh.
        T_Site site = GetSiteBySName(name);
        change(site);
        Assert.True(ModifySite(site));
        return GetSiteBySName(name);
    }

    [Fact]
    public void SiteQueriesAndCounts()
    {
        Add("alpha.test");
        Add("beta.test", "other");
        T_Site a = Edit("alpha.test", s => s.groupid = "g");
        Assert.Equal(new[] { 2, 2, 2 }, new[] { BLLSiteClass.GetListAll().Rows.Count, GetListBySName(".test").Rows.Count, getsiteList().Count });
        Assert.Equal("beta.test", GetListBySName(".test", "other").Rows[0]["sitename"]);
        Assert.Single(GetListByBySiteDns("www.beta").Rows);
        Assert.Single(GetDataListByGroupID("g", "").Rows);
        // alpha is the only site in group g, and neither its name nor its domain contains "beta".
        Assert.Empty(GetDataListByGroupID("g", "beta").Rows);
        Assert.Single(GetDataListByGroupID("org", "g", "alpha").Rows);
        Assert.Empty(GetDataListByGroupID("other", "g", "").Rows);
        Assert.Equal(a.siteid, GetSiteBySitePath("/www/alpha.test")[0].siteid);
        Assert.Equal("alpha.test", GetSiteBySID(a.siteid).sitename);
        Assert.Equal("beta.test", Assert.Single(GetDataList("other")).sitename);
        Assert.Equal(new object[] { 2, "2", "1" }, new object[] { GetNumRow(), GetNumDataRow(), GetNumDataRow("other") });
    }

    [Fact]
    public void SaveModifyAndDeleteSites()
    {
        Assert.Equal(1, Add("alpha.test"));
        // The first SiteEdit for a new name inserts and returns 1. The second, with port 8080,
        // updates the same site, as the next assert checks.
        Assert.Equal(1, Add("beta.test", edit: true));
        Assert.Equal(1, Add("beta.test", port: "8080", edit: true));
        Assert.Equal("8080", GetSiteBySName("beta.test").siteport);
        T_Site site = Edit("alpha.test", s => s.siteport = "81");
        site.siteid = "0";
        site.phpver = "7.4";
        // This updates by name, so the bogus siteid "0" does not matter. Port 81 from the Edit
        // above survives because it is still in the object.
        Assert.True(ModifySiteBySName(site));
        Assert.True(ModifySiteByFtp("ftpuser", "ftppwd", "/www/alpha.test"));
        Assert.True(ModifySiteBySitePath("/www/alpha.test", "0"));
        site = GetSiteBySName("alpha.test");
        Assert.Equal(new[] { "81", "7.4", "ftpuser", "ftppwd", "0" }, new[] { site.siteport, site.phpver, site.ftpname, site.ftppwd, site.sitestate });
        Add("gamma.test");
        Assert.True(DeleteSiteBySID(site.siteid));
        Assert.True(DeleteSiteByName("beta.test"));
        Assert.Equal("gamma.test", Assert.Single(GetDataList()).sitename);
        Assert.True(DeleteAllSite());
        Assert.False(DeleteAllSite());
    }

    [Fact]
    public void SecondStoreReadsAndSettings()
    {
        // These rows are written only to the second store, while alpha.test goes to the main
        // store, so the second-store site list holds s2 alone.
        SqlHelper.ExecuteIn(SqlHelper.SecondStore, "INSERT INTO T_Site (sitename) VALUES ('s2'); INSERT INTO T_User (uname) VALUES ('u2'); UPDATE T_SystemSet SET sys_serport = '2'");
        Add("alpha.test");
        Assert.Equal("s2", Assert.Single(GetMySQLSiteDataList()).sitename);
        Assert.Equal("u2", Assert.Single(GetMySQLUserList()).uname);
        Assert.Equal("2", GetMySQLSYSList("sys1001").sys_serport);
        Bind("key", "secret", "bucket", "pwd");
        Assert.Equal("key", GetEntityByID("sys1001").sys_access);
        Assert.Equal("bucket", GetSysData()[0].clouduname);
    }

    [Fact]
    public void LoginAndUserAdmin()
    {
        // ann is stored with the plain password, so GetEntity matches "pw" exactly.
        Assert.Equal(1, AddUser("ann", "pw", "Ann", "p1", "", "", "", ""));
        AddUser("bob", DESEncrypt.Encrypt("pw"), "Bob", "p2", "", "", "", "");
        Assert.NotNull(GetEntity("ann", "pw"));
        // bob was stored as DESEncrypt output, yet GetUser matches a plain "pw", and a wrong
        // password gives null.
        Assert.Equal("bob", GetUser("bob", "pw").uname);
        Assert.Null(GetUser("bob", "wrong"));
        string id = GetEntity("ann", "pw").id;
        // Nine values with an existing id update that user, renaming Ann to Anna.
        Assert.Equal(1, AddUser(id, "ann", "pw", "Anna", "p1", "", "", "", ""));
        // Id "0" matches no user, so the last eight values insert a new user, cid.
        Assert.Equal(1, AddUser("0", "cid", "pw", "", "p3", "", "", "", ""));
        T_User ann = GetUserByID(id);
        ann.sitenum = "5";
        Assert.True(ModifyUser(ann));
        Assert.Equal("Anna5", GetUserByID(id).username + GetUserByID(id).sitenum);
        Assert.False(ModifyUser(new T_User { id = "0" }));
        Assert.True(updateuser("new"));
        Assert.NotNull(GetEntity("bob", "new"));
        Assert.True(DeleteUserByID(id));
        Assert.True(DeleteUserBypostID("p2"));
        Assert.False(GetUserByUName("bob"));
        Assert.True(GetUserByUName("cid"));
        Assert.True(DeleteUser());
        Assert.Equal(0, BLLUserClass.GetListAll().Rows.Count);
    }

    static List<T_UserOperte> Cols(params string[] ids)
    {
        return ids.Select(c => new T_UserOperte { cloumnid = c }).ToList();
    }

    [Fact]
    public void RolePermissions()
    {
        SaveOperte("p1", Cols("c1", "c2"));
        SaveOperte("p2", Cols("c2"));
        // Saving p1 again replaces c1 and c2 with c3 and still returns true.
        Assert.True(SaveOperte("p1", Cols("c3")));
        Assert.Equal("c3", Assert.Single(GetDataByPostID("p1")).cloumnid);
        Assert.True(DelOperteByCid("c3"));
        Assert.Empty(GetDataByPostID("p1"));
        Assert.True(DelOperteByPid("p2"));
        Assert.False(DelOperteByPid("p2"));
    }

    [Fact]
    public void CloudBindingAndSsl()
    {
        Assert.Equal("", readBindUser() + getBkt("x"));
        Assert.False(Islogin());
        Bind("key", "secret", "bucket", "");
        Assert.Equal("key;secret;bucket", readBindUser());
        Assert.False(Islogin());
        Bind("key", "secret", "bucket", "pwd");
        Assert.True(Islogin());
        Add("alpha.test");
        Edit("alpha.test", s => s.sslzsdz = "*.alpha.test");
        Assert.Equal("true true false false", string.Join(" ", IsOpenToSSL("alpha.test", "alpha.test"),
            IsOpenToSSL("alpha.test", "www.alpha.test"), IsOpenToSSL("alpha.test", "www.beta.test"), IsOpenToSSL("beta.test", "alpha.test")));
    }

    [Fact]
    public void RestoreSiteBackup()
    {
        Add("alpha.test");
        Edit("alpha.test", s => s.sitepath = dir + "/site");
        Directory.CreateDirectory(dir + "/zip/css");
        File.WriteAllText(dir + "/zip/css/a.css", "body{}");
        ZipFile.CreateFromDirectory(dir + "/zip", dir + "/b.zip");
        Assert.Equal("还原成功", ReplaceFile("alpha.test", dir + "/b.zip"));
        Assert.Equal("body{}", File.ReadAllText(dir + "/site/css/a.css"));
        Assert.Equal("还原失败", ReplaceFile("alpha.test", dir + "/zip/css/a.css"));
    }

    [Fact]
    public void OpenManagementUrl()
    {
        Environment.CurrentDirectory = dir;
        Directory.CreateDirectory("http:");
        foreach (string host in new[] { "mgr.test", "10.0.0.9", "localhost" })
        {
            // The dns is set only for mgr.test, and the ip for every host but localhost, so the
            // expected URL prefers dns, then ip, then localhost.
            Bind("", "", "", "", host == "mgr.test" ? host : "", host == "localhost" ? "" : "10.0.0.9");
            // Mono 6.8 opens a URL only when it names a file: link it to the browser stand-in
            Process.Start("ln", "-s " + bin + "../../../../stubs/xdg-open http:/" + host + ":8080").WaitForExit();
            Assert.Equal("http://" + host + ":8080", getUrl());
        }
        Thread.Sleep(500);
        Assert.Equal("http://mgr.test:8080 http://10.0.0.9:8080 http://localhost:8080", string.Join(" ", File.ReadAllLines("opened-urls.txt")));
    }

    [Fact]
    public void CloudKeysAndBackupList()
    {
        File.WriteAllText(dir + "/accounts", "key secret bucket\n");
        Directory.CreateDirectory(dir + "/bucket_webbackup/x数据库备份");
        cloud = Process.Start(new ProcessStartInfo("mono", bin + "CloudStore.exe 18080 accounts .") { UseShellExecute = false, WorkingDirectory = dir });
        Bind("key", "secret", "bucket", "pwd");
        for (int i = 0; i < 100 && UserIsExists() == "请求云存储超时"; i++) Thread.Sleep(100);
        Assert.Equal("验证成功", UserIsExists());
        Assert.Equal("bucket_webbackup#", getBkt("x"));
        File.WriteAllText(dir + "/bucket_webbackup/x数据库备份/x.sql", "");
        Assert.Equal("bucket_webbackup#x.sql", getBkt("x"));
        Bind("key", "wrong", "bucket", "pwd");
        Assert.Equal("验证失败", UserIsExists());
        Assert.Equal("请单击用户名重新登录", getBkt("x"));
        cloud.Kill();
        cloud.WaitForExit();
        Assert.Equal("请求云存储超时", UserIsExists());
    }
}
