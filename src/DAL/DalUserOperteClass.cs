/*
 * Stores which columns each post may use as (postid, cloumnid) rows in T_UserOperte.
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    // 职务栏目权限数据访问
    public static class DalUserOperteClass
    {
        public static List<T_UserOperte> GetDataByPostID(string postid)
        {
            return SqlHelper.ToList<T_UserOperte>(SqlHelper.Query("SELECT * FROM T_UserOperte WHERE postid = @p0", postid));
        }

        // 以列表替换该职务的权限
        public static bool SaveOperte(string postid, List<T_UserOperte> operteList)
        {
            // SaveOperte deletes first and then inserts one row per item, using only each item's
            // cloumnid. An empty list just clears the post. The result is true unless a statement
            // throws.
            DelOperteByPid(postid);
            foreach (T_UserOperte operte in operteList)
            {
                SqlHelper.Execute("INSERT INTO T_UserOperte (postid, cloumnid) VALUES (@p0, @p1)", postid, operte.cloumnid);
            }
            return true;
        }

        public static bool DelOperteByPid(string postid)
        {
            return SqlHelper.Execute("DELETE FROM T_UserOperte WHERE postid = @p0", postid) > 0;
        }

        public static bool DelOperteByCid(string cloumnid)
        {
            return SqlHelper.Execute("DELETE FROM T_UserOperte WHERE cloumnid = @p0", cloumnid) > 0;
        }
    }
}
