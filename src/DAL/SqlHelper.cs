/*
 * Runs parameterized MySQL statements against a connection string chosen by name from the
 * application config, using MainStore unless a store is given. It also maps result rows onto
 * string-property entities by column name. Each call opens its own connection, so statements never
 * share a transaction.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace DAL
{
    // 数据库访问：主库连接串 ConnStr，第二库连接串 MySQLConnStr（调用方 App.config），参数依次为 @p0、@p1…
    public static class SqlHelper
    {
        public const string MainStore = "ConnStr";
        public const string SecondStore = "MySQLConnStr";

        public static DataTable Query(string sql, params object[] args)
        {
            return QueryIn(MainStore, sql, args);
        }

        public static DataTable QueryIn(string store, string sql, params object[] args)
        {
            DataTable dt = new DataTable();
            using (MySqlCommand cmd = Command(store, sql, args))
            {
                // Fill opens the closed connection itself and closes it again afterwards.
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }

        public static int Execute(string sql, params object[] args)
        {
            return ExecuteIn(MainStore, sql, args);
        }

        public static int ExecuteIn(string store, string sql, params object[] args)
        {
            // The command's using does not close the connection, so the nested using on
            // cmd.Connection does that.
            using (MySqlCommand cmd = Command(store, sql, args))
            using (cmd.Connection)
            {
                cmd.Connection.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        // DataTable 转实体列表（按列名填同名字符串属性）
        public static List<T> ToList<T>(DataTable dt) where T : new()
        {
            List<T> list = new List<T>();
            foreach (DataRow row in dt.Rows)
            {
                T item = new T();
                foreach (var p in typeof(T).GetProperties())
                {
                    // A missing column or a NULL value leaves the property at its default, which
                    // is null for strings.
                    if (dt.Columns.Contains(p.Name) && row[p.Name] != DBNull.Value)
                    {
                        // Every value is set as a string, so a property of another type with a
                        // matching column would throw.
                        p.SetValue(item, row[p.Name].ToString(), null);
                    }
                }
                list.Add(item);
            }
            return list;
        }

        public static T First<T>(DataTable dt) where T : class, new()
        {
            List<T> list = ToList<T>(dt);
            return list.Count > 0 ? list[0] : null;
        }

        private static MySqlCommand Command(string store, string sql, object[] args)
        {
            MySqlCommand cmd = new MySqlCommand(sql, new MySqlConnection(ConfigurationManager.ConnectionStrings[store].ConnectionString));
            for (int i = 0; i < args.Length; i++)
            {
                // Placeholders are @p0, @p1… in argument order, and a null argument is sent as SQL
                // NULL.
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            }
            return cmd;
        }
    }
}
