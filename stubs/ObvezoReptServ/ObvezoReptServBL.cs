// Stand-in for the Obvezo report server and its Oracle database: it runs the SQL it is sent on a SQLite file.
using System;
using System.Data;
using System.ServiceModel;
using Microsoft.Data.Sqlite;
using ReflectionStudio.Core;
namespace ObvezoReptServ
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ObvezoReptServBL : IObvezoReptServBL
    {
        private readonly string database;
        public ObvezoReptServBL(string database)
        {
            this.database = database;
        }
        public DataSet GetData(string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + database))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = sql;
                var ds = new DataSet();
                using (var reader = command.ExecuteReader())
                {
                    ds.Load(reader, LoadOption.OverwriteChanges, "Table");
                }
                return ds;
            }
        }
        public static ServiceHost Start(string database, string url)
        {
            var host = new ServiceHost(new ObvezoReptServBL(database));
            host.AddServiceEndpoint(typeof(IObvezoReptServBL), new BasicHttpBinding(), url);
            host.Open();
            return host;
        }
        public static void Main(string[] args)
        {
            using (Start(args[0], args[1]))
            {
                Console.WriteLine("Listening at " + args[1] + "; press Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}
