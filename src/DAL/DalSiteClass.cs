/*
 * Site-table access on top of SqlHelper. Each method runs one parameterized statement and returns
 * a DataTable, a T_Site list, the first T_Site, or a row count or flag. In the Fields array, index
 * i names both the column and the @pi placeholder. Set builds SET clauses from a slice of Fields,
 * and Values reads the T_Site properties in the same order. A T_Site update therefore binds all 25
 * values, and its WHERE clause picks siteid or sitename out of them.
 */
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices;
using System.Linq;
using Model;

namespace DAL
{
    // 站点数据访问
    public static class DalSiteClass
    {
        // SiteEdit/AddSite 传入的 23 个字段（顺序同参数），其后为 sslzsdz、groupid
        private static readonly string[] Fields = { "siteid", "sitename", "siteport", "sitedns", "sitednslist", "sitepath", "sitestate", "isicc", "iccs", "bucekt", "htapath", "closet", "ftptype", "ftppwd", "phpver", "uname", "ftpname", "txemail", "siteremarks", "isopentx", "duedate", "defaultpage", "aspchk", "sslzsdz", "groupid" };

        public static DataTable GetListAll()
        {
            return SqlHelper.Query("SELECT * FROM T_Site");
        }

        public static DataTable GetListBySName(string sitename)
        {
            // INSTR(...) > 0 keeps rows whose sitename contains the text anywhere, so ".test"
            // matches both alpha.test and beta.test.
            return SqlHelper.Query("SELECT * FROM T_Site WHERE INSTR(sitename, @p0) > 0", sitename);
        }

        public static DataTable GetListBySName(string sitename, string uname)
        {
            return SqlHelper.Query("SELECT * FROM T_Site WHERE INSTR(sitename, @p0) > 0 AND uname = @p1", sitename, uname);
        }

        public static DataTable GetListByBySiteDns(string sitedns)
        {
            // The single parameter @p0 is checked against both the main domain and the alias list.
            return SqlHelper.Query("SELECT * FROM T_Site WHERE INSTR(sitedns, @p0) > 0 OR INSTR(sitednslist, @p0) > 0", sitedns);
        }

        public static T_Site GetSiteBySName(string sitename)
        {
            return SqlHelper.First<T_Site>(SqlHelper.Query("SELECT * FROM T_Site WHERE sitename = @p0", sitename));
        }

        public static bool GetSiteBySiteName(string sitename)
        {
            return GetSiteBySName(sitename) != null;
        }

        public static T_Site GetSiteBySID(string siteid)
        {
            return SqlHelper.First<T_Site>(SqlHelper.Query("SELECT * FROM T_Site WHERE siteid = @p0", siteid));
        }

        public static int GetNumRow()
        {
            return GetListAll().Rows.Count;
        }

        public static string GetNumDataRow()
        {
            return GetNumRow().ToString();
        }

        public static string GetNumDataRow(string uname)
        {
            return GetDataList(uname).Count.ToString();
        }

        public static List<T_Site> GetDataList()
        {
            return SqlHelper.ToList<T_Site>(GetListAll());
        }

        public static List<T_Site> GetDataList(string uname)
        {
            return SqlHelper.ToList<T_Site>(SqlHelper.Query("SELECT * FROM T_Site WHERE uname = @p0", uname));
        }

        public static List<T_Site> getsiteList()
        {
            return GetDataList();
        }

        public static List<T_Site> GetMySQLSiteDataList()
        {
            return SqlHelper.ToList<T_Site>(SqlHelper.QueryIn(SqlHelper.SecondStore, "SELECT * FROM T_Site"));
        }

        public static DataTable GetDataListByGroupID(string groupid, string querymsg)
        {
            // A null querymsg becomes "". INSTR with empty text gives 1, so an empty or null
            // querymsg does not narrow the group; the tests rely on this.
            return SqlHelper.Query("SELECT * FROM T_Site WHERE groupid = @p0 AND (INSTR(sitename, @p1) > 0 OR INSTR(sitedns, @p1) > 0)", groupid, querymsg ?? "");
        }

        public static DataTable GetDataListByGroupID(string uname, string groupid, string querymsg)
        {
            // Arguments bind in order, so groupid is @p0, querymsg is @p1 and uname is @p2.
            return SqlHelper.Query("SELECT * FROM T_Site WHERE uname = @p2 AND groupid = @p0 AND (INSTR(sitename, @p1) > 0 OR INSTR(sitedns, @p1) > 0)", groupid, querymsg ?? "", uname);
        }

        public static int AddSite(params string[] values)
        {
            // The columns are the first 23 Fields. The placeholders are NULLIF(@p0,'') followed by
            // @p1…@p22 from Range(1, 22), so an empty siteid is stored as NULL rather than as
            // empty text.
            return SqlHelper.Execute("INSERT INTO T_Site (" + string.Join(",", Fields.Take(23)) + ") VALUES (NULLIF(@p0, '')," + string.Join(",", Enumerable.Range(1, 22).Select(i => "@p" + i)) + ")", values);
        }

        // 按站点名修改（23 个字段，同 AddSite 顺序）
        public static int ModifySite(params string[] values)
        {
            // Set(2, 23) updates siteport through aspchk using @p2…@p22. @p0 is bound but not
            // used. sitename, sslzsdz and groupid are left unchanged.
            return SqlHelper.Execute("UPDATE T_Site SET " + Set(2, 23) + " WHERE sitename = @p1", values);
        }

        public static bool ModifySite(T_Site site)
        {
            // Set(1, 25) covers sitename through groupid, and siteid (@p0) only selects the row.
            return SqlHelper.Execute("UPDATE T_Site SET " + Set(1, Fields.Length) + " WHERE siteid = @p0", Values(site)) > 0;
        }

        public static bool ModifySiteBySName(T_Site site)
        {
            // Set(2, 25) leaves out both siteid and sitename, so the siteid in the object is
            // ignored; the tests update by name with siteid "0".
            return SqlHelper.Execute("UPDATE T_Site SET " + Set(2, Fields.Length) + " WHERE sitename = @p1", Values(site)) > 0;
        }

        public static bool ModifySiteByFtp(string fname, string fpwd, string fpath)
        {
            return SqlHelper.Execute("UPDATE T_Site SET ftpname = @p0, ftppwd = @p1 WHERE sitepath = @p2", fname, fpwd, fpath) > 0;
        }

        public static bool ModifySiteBySitePath(string sitePath, string isOpen)
        {
            return SqlHelper.Execute("UPDATE T_Site SET sitestate = @p1 WHERE sitepath = @p0", sitePath, isOpen) > 0;
        }

        public static List<T_Site> GetSiteBySitePath(string sitePath)
        {
            return SqlHelper.ToList<T_Site>(SqlHelper.Query("SELECT * FROM T_Site WHERE sitepath = @p0", sitePath));
        }

        public static bool DeleteSiteBySID(string siteid)
        {
            return SqlHelper.Execute("DELETE FROM T_Site WHERE siteid = @p0", siteid) > 0;
        }

        public static bool DeleteSiteByName(string sitename)
        {
            return SqlHelper.Execute("DELETE FROM T_Site WHERE sitename = @p0", sitename) > 0;
        }

        public static bool DeleteAllSite()
        {
            return SqlHelper.Execute("DELETE FROM T_Site") > 0;
        }

        // IIS 元数据库中站点根虚拟目录（ROOT）的物理路径
        public static string GetWebsitePhysicalPath(DirectoryEntry dir)
        {
            // Reads the Path property of the entry's ROOT child of class IIsWebVirtualDir. A null
            // Path makes ToString throw.
            return dir.Children.Find("ROOT", "IIsWebVirtualDir").Properties["Path"].Value.ToString();
        }

        private static string Set(int from, int to)
        {
            // Range(from, to - from) yields from through to-1. For example, Set(2, 23) gives
            // "siteport = @p2,…,aspchk = @p22".
            return string.Join(",", Enumerable.Range(from, to - from).Select(i => Fields[i] + " = @p" + i));
        }

        private static object[] Values(T_Site site)
        {
            // Every Fields name must be a T_Site property; otherwise GetProperty returns null and
            // GetValue throws. The result follows the order of Fields, so index i binds @pi.
            return Fields.Select(f => typeof(T_Site).GetProperty(f).GetValue(site, null)).ToArray();
        }
    }
}
