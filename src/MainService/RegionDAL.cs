/*
 * Reads regions from a SQLite file opened read-only. Each GetListArray call opens its own
 * connection and runs a SELECT with the caller's condition placed into the WHERE clause. It
 * returns the rows as RegionModel objects.
 */
using Microsoft.Data.Sqlite;
using Solredex.CC.MainModel;
using System.Collections.Generic;

namespace Solredex.CC.MainService
{
    /// <summary>
    ///     地区数据库（SQLite 文件 Region.dll）的访问
    /// </summary>
    public class RegionDAL
    {
        private readonly string connectionString;

        public RegionDAL(string fileName)
        {
            // In read-only mode the file must already exist. Opening a missing file fails instead
            // of creating it.
            connectionString = new SqliteConnectionStringBuilder { DataSource = fileName, Mode = SqliteOpenMode.ReadOnly }.ToString();
        }

        /// <summary>
        ///     按条件查询地区，按 REGION_ID 排序
        /// </summary>
        public List<RegionModel> GetListArray(string strWhere)
        {
            List<RegionModel> list = new List<RegionModel>();
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                using (SqliteCommand command = connection.CreateCommand())
                {
                    // strWhere is inserted as written, so it must be a complete SQL condition.
                    // "LEVEL=0" gives "... WHERE LEVEL=0 ORDER BY REGION_ID". An empty string
                    // leaves the WHERE clause empty, which makes the SQL invalid and execution
                    // throws.
                    command.CommandText = "SELECT REGION_ID, REGION_NAME FROM REGION WHERE " + strWhere + " ORDER BY REGION_ID";
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            list.Add(new RegionModel() { REGION_ID = reader.GetString(0), REGION_NAME = reader.GetString(1) });
                        }
                    }
                }
            }
            // No matching rows gives an empty list, not null.
            return list;
        }
    }
}
