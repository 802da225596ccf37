/*
 * Takes the Oracle connection and service client from the globals dictionary. It runs queries by
 * sending a command's SQL text to the service and merges returned tables into a caller's DataSet.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
namespace ReflectionStudio.Core.UI
{
    public class BaseFunction
    {
        public OracleConnection OracleDB;
        public ObvezoReptServBLClient proxy;
        public BaseFunction()
        {
        }
        public BaseFunction(Dictionary<string, object> DicGlobalPara)
        {
            OracleDB = (OracleConnection)DicGlobalPara["OracleDB"];
            proxy = (ObvezoReptServBLClient)DicGlobalPara["proxy"];
        }
        public DataSet Connect2Proxy(OracleCommand orlReadCommand)
        {
            // Only the command's text reaches the service.
            return proxy.GetData(orlReadCommand.CommandText);
        }
        public DataSet ImportDataTable(DataSet setUI, DataTable dt)
        {
            setUI.Merge(dt);
            return setUI;
        }
    }
}
