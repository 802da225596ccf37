/*
 * Checks the route from a PlanningData object to the report service. It seeds a temporary SQLite
 * file, hosts the server on that file, and sends the grouped yarn query through Connect2Proxy. It
 * then imports the renamed result table with ImportDataTable. The host must start before the
 * query, and the finally block closes it and deletes the file whether or not the assertions pass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.IO;
using System.ServiceModel;
using Microsoft.Data.Sqlite;
using ObvezoReptServ;
using ReflectionStudio.Core;
using WPFExcelReport;
using Xunit;
namespace WPFExcelReport.Tests
{
    public class PlanningDataTests
    {
        [Fact]
        public void YarnInventoryQuerySumsEachGroupIntoTheImportedTable()
        {
            string database = Path.GetTempFileName();
            using (var connection = new SqliteConnection("Data Source=" + database))
            {
                connection.Open();
                var seed = connection.CreateCommand();
                // Both H1 rows match in every grouped column, so the query should merge them into
                // one row with WEI 10.5 + 4.5 = 15. The single H2 row keeps 7, which leaves two
                // rows.
                seed.CommandText = @"CREATE TABLE INVENTORY_YARN_REPORT_LB (CODE, GLLB, ART, VAR, BEZ, SUPPLIER, SUPPLIERBATCH, LOT, WEI REAL);
                    INSERT INTO INVENTORY_YARN_REPORT_LB VALUES ('H1', 'G', 'Y1', 'V', 'B', 'S', 'SB', 'L1', 10.5),
                        ('H1', 'G', 'Y1', 'V', 'B', 'S', 'SB', 'L1', 4.5), ('H2', 'G', 'Y2', 'V', 'B', 'S', 'SB', 'L2', 7);";
                seed.ExecuteNonQuery();
            }
            // The port must be free, and the client below must use this same address to reach the
            // host.
            const string url = "http://localhost:18733/ObvezoReptServBL";
            var host = ObvezoReptServBL.Start(database, url);
            try
            {
                var dicParamater = new Dictionary<string, object>
                {
                    { "OracleDB", new OracleConnection() },
                    { "proxy", new ObvezoReptServBLClient(new BasicHttpBinding(), new EndpointAddress(url)) },
                };
                var m_Data = new PlanningData(dicParamater);
                var orlReadCommand = m_Data.OracleDB.CreateCommand();
                orlReadCommand.CommandText = @"SELECT CODE,GLLB,ART,VAR,BEZ,SUPPLIER,SUPPLIERBATCH,LOT,SUM(WEI) AS WEI  FROM INVENTORY_YARN_REPORT_LB GROUP BY CODE,GLLB,ART,VAR,BEZ,SUPPLIER,SUPPLIERBATCH,LOT ";
                DataSet ds = m_Data.Connect2Proxy(orlReadCommand);
                // Renaming the table before the import lets the lookup by "YARN_INVENTORY" below
                // find it in the set that ImportDataTable returns.
                ds.Tables[0].TableName = "YARN_INVENTORY";
                DataSet setUI = m_Data.ImportDataTable(new DataSet(), ds.Tables[0]);
                DataTable table = setUI.Tables["YARN_INVENTORY"];
                Assert.Equal(2, table.Rows.Count);
                Assert.Equal(15.0, Convert.ToDouble(table.Select("CODE = 'H1'")[0]["WEI"]));
                Assert.Equal(7.0, Convert.ToDouble(table.Select("CODE = 'H2'")[0]["WEI"]));
            }
            finally
            {
                host.Close();
                File.Delete(database);
            }
        }
    }
}
