-- 数据表：主库与第二库（GetMySQL...）结构相同
CREATE TABLE IF NOT EXISTS T_Site (
  siteid INT AUTO_INCREMENT PRIMARY KEY,
  sitename TEXT, siteport TEXT, sitedns TEXT, sitednslist TEXT, sitepath TEXT,
  sitestate TEXT, isicc TEXT, iccs TEXT, bucekt TEXT, htapath TEXT,
  closet TEXT, ftptype TEXT, ftppwd TEXT, phpver TEXT, uname TEXT,
  ftpname TEXT, txemail TEXT, siteremarks TEXT, isopentx TEXT, duedate TEXT,
  defaultpage TEXT, aspchk TEXT, sslzsdz TEXT, groupid TEXT
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS T_SystemSet (
  id VARCHAR(50) PRIMARY KEY,
  sys_access TEXT, sys_secret TEXT, clouduname TEXT, cloudupwd TEXT,
  sys_serdns TEXT, sys_serip TEXT, sys_serport TEXT
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS T_User (
  id INT AUTO_INCREMENT PRIMARY KEY,
  uname TEXT, upwd TEXT, username TEXT, upost TEXT,
  slxz TEXT, sitenum TEXT, dbnum TEXT, ftpnum TEXT
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS T_UserOperte (
  postid TEXT, cloumnid TEXT
) DEFAULT CHARSET=utf8mb4;

INSERT IGNORE INTO T_SystemSet VALUES ('sys1001', '', '', '', '', '', '', '');
