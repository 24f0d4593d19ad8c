/*
 * User-table access through SqlHelper. Passwords are compared exactly as stored, with no
 * transformation here. UpdateSql is shared by the nine-value AddUser path and by ModifyUser; both
 * bind id as @p0 and the eight columns as @p1…@p8.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Model;

namespace DAL
{
    // 用户数据访问
    public static class DalUserClass
    {
        private const string UpdateSql = "UPDATE T_User SET uname = @p1, upwd = @p2, username = @p3, upost = @p4, slxz = @p5, sitenum = @p6, dbnum = @p7, ftpnum = @p8 WHERE id = @p0";

        public static T_User GetEntity(string loginKey, string passWord)
        {
            // Both uname and upwd must match exactly, and the result is null when no row does.
            return SqlHelper.First<T_User>(SqlHelper.Query("SELECT * FROM T_User WHERE uname = @p0 AND upwd = @p1", loginKey, passWord));
        }

        // 登录：pwd 为 BLL 加密后的密码
        public static T_User GetUser(string userid, string pwd)
        {
            return GetEntity(userid, pwd);
        }

        public static DataTable GetListAll()
        {
            return SqlHelper.Query("SELECT * FROM T_User");
        }

        public static List<T_User> GetMySQLUserList()
        {
            return SqlHelper.ToList<T_User>(SqlHelper.QueryIn(SqlHelper.SecondStore, "SELECT * FROM T_User"));
        }

        // 8 个字段时新增；9 个时（首个为 id）该用户存在则修改，否则新增其余 8 个
        public static int AddUser(params string[] values)
        {
            // With eight values the || short-circuits, so values[0] is never looked up as an id.
            // With nine values, an id that matches no row (such as "0") falls into the insert, and
            // Skip keeps the last eight, dropping the id.
            if (values.Length == 8 || GetUserByID(values[0]) == null)
            {
                return SqlHelper.Execute("INSERT INTO T_User (uname, upwd, username, upost, slxz, sitenum, dbnum, ftpnum) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)", values.Skip(values.Length - 8).ToArray());
            }
            // An existing id binds all nine values to UpdateSql.
            return SqlHelper.Execute(UpdateSql, values);
        }

        public static bool ModifyUser(T_User user)
        {
            return SqlHelper.Execute(UpdateSql, user.id, user.uname, user.upwd, user.username, user.upost, user.slxz, user.sitenum, user.dbnum, user.ftpnum) > 0;
        }

        public static bool DeleteUserByID(string userid)
        {
            return SqlHelper.Execute("DELETE FROM T_User WHERE id = @p0", userid) > 0;
        }

        public static bool DeleteUser()
        {
            // Removes every user and returns false when there were none.
            return SqlHelper.Execute("DELETE FROM T_User") > 0;
        }

        public static bool DeleteUserBypostID(string postid)
        {
            return SqlHelper.Execute("DELETE FROM T_User WHERE upost = @p0", postid) > 0;
        }

        public static T_User GetUserByID(string userid)
        {
            return SqlHelper.First<T_User>(SqlHelper.Query("SELECT * FROM T_User WHERE id = @p0", userid));
        }

        public static bool GetUserByUName(string uname)
        {
            return SqlHelper.Query("SELECT id FROM T_User WHERE uname = @p0", uname).Rows.Count > 0;
        }

        public static bool updateuser(string siteupwd)
        {
            // There is no WHERE clause, so every user's upwd becomes the given value.
            return SqlHelper.Execute("UPDATE T_User SET upwd = @p0", siteupwd) > 0;
        }
    }
}
