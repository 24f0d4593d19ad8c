/*
 * Reads and updates the system-settings row, keyed by id, in the main or second store.
 * SqlHelper.First maps the result to T_SystemSet and gives null when no row matches.
 */
using Model;

namespace DAL
{
    // 系统设置数据访问
    public static class DalSystemSetClass
    {
        public static T_SystemSet GetEntityByID(string sysid)
        {
            return SqlHelper.First<T_SystemSet>(SqlHelper.Query("SELECT * FROM T_SystemSet WHERE id = @p0", sysid));
        }

        public static T_SystemSet GetMySQLSYSList(string sysid)
        {
            return SqlHelper.First<T_SystemSet>(SqlHelper.QueryIn(SqlHelper.SecondStore, "SELECT * FROM T_SystemSet WHERE id = @p0", sysid));
        }

        public static bool ModifySystemSet(T_SystemSet sys)
        {
            // This only updates: when no row has sys.id, nothing is written and the result is
            // false.
            return SqlHelper.Execute("UPDATE T_SystemSet SET sys_access = @p1, sys_secret = @p2, clouduname = @p3, cloudupwd = @p4, sys_serdns = @p5, sys_serip = @p6, sys_serport = @p7 WHERE id = @p0",
                sys.id, sys.sys_access, sys.sys_secret, sys.clouduname, sys.cloudupwd, sys.sys_serdns, sys.sys_serip, sys.sys_serport) > 0;
        }
    }
}
