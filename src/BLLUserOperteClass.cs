/*
 * Forwards per-post operation records to DalUserOperteClass: reading them by post id, saving a
 * list for a post, and deleting by post id or by column id.
 */
using System.Collections.Generic;
using Model;
using DAL;

namespace BLL
{
    public class BLLUserOperteClass
    {
        public static List<T_UserOperte> GetDataByPostID(string postid)
        {
            return DalUserOperteClass.GetDataByPostID(postid);
        }
        public static bool SaveOperte(string postid, List<T_UserOperte> operteList)
        {
            // The list is forwarded as is; this layer neither checks it for null nor removes
            // duplicates.
            return DalUserOperteClass.SaveOperte(postid, operteList);
        }
        public static bool DelOperteByPid(string postid)
        {
            return DalUserOperteClass.DelOperteByPid(postid);
        }
        public static bool DelOperteByCid(string cloumnid)
        {
            return DalUserOperteClass.DelOperteByCid(cloumnid);
        }
    }
}
