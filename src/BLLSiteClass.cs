/*
 * Exposes static site operations and hands almost every call straight to DalSiteClass, passing the
 * arguments in the same order and returning the DAL's result unchanged. SiteEdit is the one method
 * with its own logic: it asks the DAL whether the site name exists, then routes to ModifySite or
 * AddSite, logging any exception and returning 0. Every method is static and keeps no state, so
 * this layer adds no validation, caching or call order beyond what DalSiteClass applies.
 */
using System;
using System.Collections.Generic;
using Model;
using System.Data;
using DAL;

namespace BLL
{
    public class BLLSiteClass
    {
        /// <summary>
        /// 查询所有站点
        /// </summary>
        /// <returns></returns>
        public static DataTable GetListAll()
        {
            return DalSiteClass.GetListAll();
        }

        /// <summary>
        /// 根据站名查询
        /// </summary>
        /// <param name="sitename"></param>
        /// <returns></returns>
        public static DataTable GetListBySName(string sitename)
        {
            return DalSiteClass.GetListBySName(sitename);
        }
        /// <summary>
        /// Passes the domain string through untouched; no trimming or case change is done here.
        /// </summary>
        public static DataTable GetListByBySiteDns(string sitedns)
        {
            return DalSiteClass.GetListByBySiteDns(sitedns);
        }
        /// <summary>
        /// 根据站点名和机构名查询
        /// </summary>
        /// <param name="sitename"></param>
        /// <returns></returns>
        public static DataTable GetListBySName(string sitename, string uname)
        {
            // Overload picked by argument count; uname is forwarded as the second DAL argument, so
            // swapping the two strings changes the query without a compile error.
            return DalSiteClass.GetListBySName(sitename, uname);
        }


        /// <summary>
        /// 根据站点名获取对应T_Site,用于操作
        /// </summary>
        /// <param name="sitename"></param>
        /// <returns></returns>
        public static T_Site GetSiteBySName(string sitename)
        {
            // Returns a T_Site; ReplaceFile and IsOpenToSSL in GetSysClass treat a null result as
            // no matching site.
            return DalSiteClass.GetSiteBySName(sitename);
        }

        /// <summary>
        /// Returns an int count, while the GetNumDataRow overloads below return their figure as a
        /// string.
        /// </summary>
        public static int GetNumRow()
        {
            return DalSiteClass.GetNumRow();
        }
        public static string GetNumDataRow()
        {
            return DalSiteClass.GetNumDataRow();
        }
        public static string GetNumDataRow(string uname)
        {
            return DalSiteClass.GetNumDataRow(uname);
        }
        public static List<T_Site> GetDataList()
        {
            return DalSiteClass.GetDataList();
        }
        /// <summary>
        /// A distinct DalSiteClass query from GetDataList, though both yield List&lt;T_Site&gt;.
        /// </summary>
        public static List<T_Site> GetMySQLSiteDataList()
        {
            return DalSiteClass.GetMySQLSiteDataList();
        }

        public static List<T_Site> GetDataList(string uname)
        {
            return DalSiteClass.GetDataList(uname);

        }
        public static DataTable GetDataListByGroupID(string groupid, string querymsg)
        {
            return DalSiteClass.GetDataListByGroupID(groupid, querymsg);
        }
        /// <summary>
        /// uname comes first here, before groupid and querymsg; all three are strings, so a caller
        /// that shifts them still compiles but queries the wrong fields.
        /// </summary>
        public static DataTable GetDataListByGroupID(string uname, string groupid, string querymsg)
        {
            return DalSiteClass.GetDataListByGroupID(uname, groupid, querymsg);
        }

        /// <summary>
        /// Upsert keyed on site name: when GetSiteBySiteName reports sitename as existing, all 23
        /// fields go to ModifySite, otherwise the same 23 go to AddSite. The result is the DAL's
        /// int, or 0 when anything throws.
        /// </summary>
        public static int SiteEdit(string siteid, string sitename, string siteport, string sitedns, string sitednslist, string sitepath
                    , string sitestate, string isicc, string iccs, string bucekt, string htapath, string closet, string ftptype, string ftppwd, string phpver,
                     string uname, string ftpname, string txemail, string siteremarks, string isopentx, string duedate, string defaultpage, string aspchk
            )
        {
            try
            {
                // The branch depends only on sitename, not siteid, so an edit that renames a site
                // is sent to AddSite rather than ModifySite.
                if (DalSiteClass.GetSiteBySiteName(sitename))
                {
                    return DalSiteClass.ModifySite(siteid, sitename, siteport, sitedns, sitednslist, sitepath
                         , sitestate, isicc, iccs, bucekt, htapath, closet, ftptype, ftppwd, phpver,
                         uname, ftpname, txemail, siteremarks, isopentx, duedate, defaultpage, aspchk
                        );
                }
                else
                {
                    return DalSiteClass.AddSite(siteid, sitename, siteport, sitedns, sitednslist, sitepath
                      , sitestate, isicc, iccs, bucekt, htapath, closet, ftptype, ftppwd, phpver,
                      uname, ftpname, txemail, siteremarks, isopentx, duedate, defaultpage, aspchk
                      );
                }
            }
            catch (Exception e)
            {
                // Only the message is logged and 0 is returned, so a caller cannot tell a caught
                // exception from a DAL call that itself returned 0.
                Common.PublicClass.log(e.Message);
                return 0;
            }


        }

        /// <summary>
        /// Calls the DAL's AddSite directly with no existence check and no try/catch, so unlike
        /// SiteEdit any DAL exception reaches the caller.
        /// </summary>
        public static int AddSite(string siteid, string sitename, string siteport, string sitedns, string sitednslist, string sitepath
                     , string sitestate, string isicc, string iccs, string bucekt, string htapath, string closet, string ftptype, string ftppwd, string phpver,
                      string uname, string ftpname, string txemail, string siteremarks, string isopentx, string duedate, string defaultpage, string aspchk
            )
        {
            return DalSiteClass.AddSite(siteid, sitename, siteport, sitedns, sitednslist, sitepath
                      , sitestate, isicc, iccs, bucekt, htapath, closet, ftptype, ftppwd, phpver,
                      uname, ftpname, txemail, siteremarks, isopentx, duedate, defaultpage, aspchk
                      );
        }


        /// <summary>
        /// ModifySite and ModifySiteBySName both take a whole T_Site and return bool; they differ
        /// only in which DAL method runs.
        /// </summary>
        public static bool ModifySite(T_Site site)
        {
            return DalSiteClass.ModifySite(site);
        }
        /// <summary>
        /// 根据站点名修改站点
        /// </summary>
        /// <param name="site"></param>
        /// <returns></returns>
        public static bool ModifySiteBySName(T_Site site)
        {
            return DalSiteClass.ModifySiteBySName(site);
        }
        /// <summary>
        /// Three plain strings forwarded in the order name, password, path; nothing here checks
        /// them for empty values.
        /// </summary>
        public static bool ModifySiteByFtp(string fname, string fpwd, string fpath)
        {
            return DalSiteClass.ModifySiteByFtp(fname, fpwd, fpath);
        }
        public static T_Site GetSiteBySID(string siteid)
        {
            return DalSiteClass.GetSiteBySID(siteid);
        }


        /// <summary>
        /// 根据站点编号删除站点
        /// </summary>
        /// <param name="siteid"></param>
        /// <returns></returns>
        public static bool DeleteSiteBySID(string siteid)
        {
            return DalSiteClass.DeleteSiteBySID(siteid);
        }

        /// <summary>
        /// Deletes by name, the same key SiteEdit uses to choose between modify and add.
        /// </summary>
        public static bool DeleteSiteByName(string sitename)
        {
            return DalSiteClass.DeleteSiteByName(sitename);
        }
        /// <summary>
        /// Takes no argument, so nothing in this layer narrows what the DAL removes.
        /// </summary>
        public static bool DeleteAllSite()
        {
            return DalSiteClass.DeleteAllSite();
        }

        public static List<T_Site> getsiteList()
        {
            return DalSiteClass.getsiteList();
        }



        /// <summary>
        /// 根据站点物理路径修改站点状态
        /// </summary>
        /// <param name="sitePath"></param>
        /// <returns></returns>
        public static bool ModifySiteBySitePath(string sitePath, string isOpen)
        {
            // isOpen is forwarded as a string, not a bool, so the values it accepts are whatever
            // DalSiteClass compares against.
            return DalSiteClass.ModifySiteBySitePath(sitePath, isOpen);
        }

        /// <summary>
        /// 根据站点物理目录查询是否存在对应的网站
        /// </summary>
        /// <param name="sitepath"></param>
        /// <returns></returns>
        public static List<T_Site> GetSiteBySitePath(string sitepath)
        {
            // Returns a list rather than a single T_Site, so the result may hold zero or more
            // entries for one path.
            return DalSiteClass.GetSiteBySitePath(sitepath);
        }

    }
}
