// Does the host shell's part: builds the globals, hands them to Planning through SetUp and shows it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.ServiceModel;
using System.Windows;
using ReflectionStudio.Core;
using WPFExcelReport;
namespace PlanningHost
{
    public static class Program
    {
        /// <summary>
        /// WPF windows and controls must be created on an STA thread.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // BaseFunction's dictionary constructor casts the "OracleDB" and "proxy" entries to
            // these types. args[0] is the connection string and args[1] the service address, so
            // leaving either out throws.
            var dicParamater = new Dictionary<string, object>
            {
                { "OracleDB", new OracleConnection(args[0]) },
                { "dsParamaters", new DataSet() },
                { "proxy", new ObvezoReptServBLClient(new BasicHttpBinding(), new EndpointAddress(args[1])) },
            };
            var planning = new Planning();
            planning.SetUp(dicParamater);
            // Run shows the window and blocks until the application shuts down.
            new Application().Run(new Window { Title = planning.Name, Content = planning });
        }
    }
}
