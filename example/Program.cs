/*
 * Saves one site named by the first argument or example.test, then prints every stored site and
 * the site count.
 */
using System;
using BLL;
using Model;

class Program
{
    static void Main(string[] args)
    {
        string name = args.Length > 0 ? args[0] : "example.test";
        // Values follow the 23-field order of DalSiteClass.Fields, and siteid stays empty.
        Console.WriteLine("SiteEdit " + name + ": " + BLLSiteClass.SiteEdit("", name, "80", name, "www." + name, "/var/www/" + name, "1", "0", "", "", "", "", "", "", "",
            "admin", "", "", "", "0", "", "index.html", ""));
        foreach (T_Site site in BLLSiteClass.GetDataList())
        {
            Console.WriteLine(site.siteid + "\t" + site.sitename + "\t" + site.sitedns + "\t" + site.sitepath);
        }
        Console.WriteLine("Sites: " + BLLSiteClass.GetNumDataRow());
    }
}
