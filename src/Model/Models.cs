/*
 * Row shapes for the tables, with one string property per column. SqlHelper.ToList fills them by
 * exact name, and DalSiteClass.Values also reads T_Site back by reflection. Renaming a property
 * leaves it null on reads and makes T_Site writes throw.
 */
namespace Model
{
    /// <summary>
    /// Every name in DalSiteClass.Fields must appear here. The order of the properties itself is
    /// not used.
    /// </summary>
    public class T_Site
    {
        public string siteid { get; set; }
        public string sitename { get; set; }
        public string siteport { get; set; }
        public string sitedns { get; set; }
        public string sitednslist { get; set; }
        public string sitepath { get; set; }
        public string sitestate { get; set; }
        public string isicc { get; set; }
        public string iccs { get; set; }
        public string bucekt { get; set; }
        public string htapath { get; set; }
        public string closet { get; set; }
        public string ftptype { get; set; }
        public string ftppwd { get; set; }
        public string phpver { get; set; }
        public string uname { get; set; }
        public string ftpname { get; set; }
        public string txemail { get; set; }
        public string siteremarks { get; set; }
        public string isopentx { get; set; }
        public string duedate { get; set; }
        public string defaultpage { get; set; }
        public string aspchk { get; set; }
        public string sslzsdz { get; set; }
        public string groupid { get; set; }
    }

    /// <summary>
    /// Settings row looked up by id; the tests use sys1001.
    /// </summary>
    public class T_SystemSet
    {
        public string id { get; set; }
        public string sys_access { get; set; }
        public string sys_secret { get; set; }
        public string clouduname { get; set; }
        public string cloudupwd { get; set; }
        public string sys_serdns { get; set; }
        public string sys_serip { get; set; }
        public string sys_serport { get; set; }
    }

    public class T_User
    {
        public string id { get; set; }
        public string uname { get; set; }
        /// <summary>
        /// Holds the password as stored, which may be DESEncrypt output. DAL compares it exactly.
        /// </summary>
        public string upwd { get; set; }
        public string username { get; set; }
        public string upost { get; set; }
        public string slxz { get; set; }
        public string sitenum { get; set; }
        public string dbnum { get; set; }
        public string ftpnum { get; set; }
    }

    /// <summary>
    /// One column permission of one post.
    /// </summary>
    public class T_UserOperte
    {
        public string postid { get; set; }
        public string cloumnid { get; set; }
    }

    public class ResultObject
    {
        public string result { get; set; }
    }
}
