/*
 * Forwards system-setting reads and the update to DalSystemSetClass with no checks of its own;
 * GetSysClass reads the record keyed "sys1001" through GetEntityByID.
 */
using Model;
using DAL;


namespace BLL
{
    /// <summary>
    /// 系统设置业务处理类
    /// </summary>
    public class BLLSystemSetClass
    {
        public static T_SystemSet GetEntityByID(string sysid)
        {
            return DalSystemSetClass.GetEntityByID(sysid);
        }
        public static T_SystemSet GetMySQLSYSList(string sysid)
        {
            return DalSystemSetClass.GetMySQLSYSList(sysid);
        }

        public static bool ModifySystemSet(T_SystemSet sys)
        {
            return DalSystemSetClass.ModifySystemSet(sys);
        }
    }
}
