/*
 * Forwards user lookups, creation, edits and deletions to DalUserClass unchanged, except that
 * GetUser encrypts the password with DESEncrypt before the lookup. Methods are static and share no
 * state, so this layer imposes no call order.
 */
using System;
using System.Collections.Generic;
using Model;
using System.Data;
using DAL;
using Common;
namespace BLL
{
    /// <summary>
    /// 用户业务逻辑层
    /// </summary>
    public class BLLUserClass
    {
        /// <summary>
        /// Unlike GetUser, passes passWord to the DAL unchanged, so the caller decides whether the
        /// value is already encrypted.
        /// </summary>
        public static T_User GetEntity(string loginKey, string passWord)
        {
            return DalUserClass.GetEntity(loginKey, passWord);
        }

        public static DataTable GetListAll()
        {
            return DalUserClass.GetListAll();
        }
        public static List<T_User> GetMySQLUserList()
        {
            return DalUserClass.GetMySQLUserList();
        }
        /// <summary>
        /// Eight-string overload; the nine-string one below takes id first, so the compiler picks
        /// by count and every later argument shifts one position.
        /// </summary>
        public static int AddUser(string uname, string upwd, string username, string upost, string slxz, string sitenum, string dbnum, string ftpnum)
        {
            return DalUserClass.AddUser(uname, upwd, username, upost, slxz, sitenum, dbnum, ftpnum);
        }
        /// <summary>
        /// 传入id如果存在则修改
        /// </summary>
        /// <param name="id"></param>
        /// <param name="uname"></param>
        /// <param name="upwd"></param>
        /// <param name="username"></param>
        /// <param name="upost"></param>
        /// <param name="slxz"></param>
        /// <param name="sitenum"></param>
        /// <param name="dbnum"></param>
        /// <param name="ftpnum"></param>
        /// <returns></returns>
        public static int AddUser(string id, string uname, string upwd, string username, string upost, string slxz, string sitenum, string dbnum, string ftpnum)
        {
            return DalUserClass.AddUser(id, uname, upwd, username, upost, slxz, sitenum, dbnum, ftpnum);
        }

        public static bool DeleteUserByID(string userid)
        {
            return DalUserClass.DeleteUserByID(userid);
        }
        /// <summary>
        /// Takes no argument, so nothing in this layer limits which users the DAL removes.
        /// </summary>
        public static bool DeleteUser()
        {
            return DalUserClass.DeleteUser();
        }
        public static bool DeleteUserBypostID(string postid)
        {
            return DalUserClass.DeleteUserBypostID(postid);
        }
        public static T_User GetUserByID(string userid)
        {
            return DalUserClass.GetUserByID(userid);
        }
        /// <summary>
        /// 修改用户
        /// </summary>
        /// <param name="user">用户信息实体</param>
        /// <returns>true or false</returns>
        public static bool ModifyUser(T_User user)
        {
            return DalUserClass.ModifyUser(user);
        }
        /// <summary>
        /// Returns only a bool, unlike GetUserByID, which returns a T_User.
        /// </summary>
        public static bool GetUserByUName(string uname)
        {
            return DalUserClass.GetUserByUName(uname);
        }
        /// <summary>
        /// 用户登陆
        /// </summary>
        /// <param name="userid">根据用户信息查询 用户名</param>
        /// <param name="passWord">根据用户信息</param>
        /// <returns></returns>
        public static T_User GetUser(string userid, string passWord)
        {
            // The DAL receives only the encrypted form, never the plain password.
            string pwd = DESEncrypt.Encrypt(passWord);
            return DalUserClass.GetUser(userid, pwd);
        }

        public static Boolean updateuser(String siteupwd)
        {
            return DalUserClass.updateuser(siteupwd);
        }

    }
}
