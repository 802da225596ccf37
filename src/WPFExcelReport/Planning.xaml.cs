/*
 * Builds a yarn inventory report in Excel. SetUp gives the Planning document its Oracle
 * connection, parameter set and service proxy, and passes them on to a PlanningData helper. A
 * button click sends a grouped SUM query over the yarn inventory view through the helper's proxy
 * call. It then fixes the text encoding of two descriptive columns, relabels the columns with
 * Chinese headers, copies the table into the UI data set, exports it to an .xlsx file and opens
 * that file. SetUp must run before any click, because the click uses the connection and helper
 * that SetUp assigns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using ReflectionStudio.Core.Events;
using ReflectionStudio.Core.UI;
using ReflectionStudio.Components.UserControls;
using ReflectionStudio.Core;
using www.serviciipeweb.ro.iafblog;
namespace WPFExcelReport
{
    /// <summary>
    /// Planning.xaml 的交互逻辑
    /// </summary>
    public partial class Planning : DocumentBase
    {
        public OracleConnection OracleDB;
        public ObvezoReptServBLClient proxy;
        public OracleCommand orlReadCommand = new OracleCommand();
        /// <summary>
        /// Global parameter dictionary from SetUp; it must hold the keys "OracleDB", "dsParamaters"
        /// and "proxy", or the Dictionary indexer throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, object> dicParamater;
        public DataSet dsResult;
        /// <summary>
        /// Holds the tables shown and exported; cleared before each report so repeated clicks do
        /// not pile up tables.
        /// </summary>
        public DataSet setUI = new DataSet();
        private PlanningData m_Data;
        public DataSet dsParamaters;
        public Planning()
        {
            InitializeComponent();
            this.Name = "计划报表";
        }
        public override void SetUp(Dictionary<string, object> dicParamater)
        {
            base.SetUp(dicParamater);
            this.InitializeComponent();
            this.dicParamater = dicParamater;
            this.OracleDB = (OracleConnection)dicParamater["OracleDB"];
            this.dsParamaters = (DataSet)dicParamater["dsParamaters"];
            this.proxy = (ObvezoReptServBLClient)dicParamater["proxy"];
            this.orlReadCommand = OracleDB.CreateCommand();
            this.orlReadCommand.Parameters.Add("OrdNum", OracleType.NVarChar).Value = "";
            // The helper gets the same dictionary, and also gets the connection and proxy set
            // directly.
            m_Data = new PlanningData(dicParamater);
            m_Data.OracleDB = this.OracleDB;
            m_Data.proxy = this.proxy;
        }
        private void InitDataBinding()
        {
            try
            {
                // AcceptChanges after Clear leaves the data set with no tables and no pending
                // changes before the next import.
                setUI.Tables.Clear();
                setUI.AcceptChanges();
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }
        private void Yarn_Inventory_Click(object sender, RoutedEventArgs e)
        {
            // The button stays hidden while the report runs; both the success path and the catch
            // make it visible again.
            Yarn_Inventory.Visibility = System.Windows.Visibility.Hidden;
            InitDataBinding();
            DataSet ds = new DataSet();
            ds.Clear();
            try
            {
                orlReadCommand = OracleDB.CreateCommand();
                orlReadCommand.CommandText = @"SELECT CODE,GLLB,ART,VAR,BEZ,SUPPLIER,SUPPLIERBATCH,LOT,SUM(WEI) AS WEI  FROM INVENTORY_YARN_REPORT_LB GROUP BY CODE,GLLB,ART,VAR,BEZ,SUPPLIER,SUPPLIERBATCH,LOT ";
                // If the call returns no tables, the lookup on the next loop gives null, the
                // foreach throws, and the catch shows the message.
                ds = m_Data.Connect2Proxy(orlReadCommand);
                if (ds.Tables.Count > 0)
                {
                    ds.Tables[0].TableName = "YARN_INVENTORY";
                }
                Byte[] byteArry;
                foreach (DataRow dr in ds.Tables["YARN_INVENTORY"].Rows)
                {
                    foreach (DataColumn dc in ds.Tables["YARN_INVENTORY"].Columns)
                    {
                        if (dc.ColumnName == "BEZ")
                        {                           
                            // Text that arrives as GB2312 bytes read as Latin-1 is turned back
                            // into its bytes with ISO-8859-1 and decoded again as GB2312, so the
                            // Chinese characters show correctly.
                            byteArry = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dr[dc.ColumnName].ToString().Trim());
                            dr[dc.ColumnName] = System.Text.Encoding.GetEncoding("gb2312").GetString(byteArry);
                        }
                        if (dc.ColumnName == "SUPPLIER")
                        {
                            byteArry = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dr[dc.ColumnName].ToString().Trim());
                            dr[dc.ColumnName] = System.Text.Encoding.GetEncoding("gb2312").GetString(byteArry);
                        }
                    }
                }
                // Renaming runs after the re-encoding loop because that loop matches the original
                // names BEZ and SUPPLIER; GLLB keeps its name.
                foreach (DataColumn dc in ds.Tables["YARN_INVENTORY"].Columns)
                {
                    if (dc.ColumnName == "CODE")
                    {
                        dc.ColumnName = "汇隆号";
                    }
                    if (dc.ColumnName == "ART")
                    {
                        dc.ColumnName = "纱线编号";
                    }
                    if (dc.ColumnName == "VAR")
                    {
                        dc.ColumnName = "变量";
                    }
                    if (dc.ColumnName == "BEZ")
                    {
                        dc.ColumnName = "纱线支数";
                    }
                    if (dc.ColumnName == "SUPPLIER")
                    {
                        dc.ColumnName = "供应商名称";
                    }
                    if (dc.ColumnName == "SUPPLIERBATCH")
                    {
                        dc.ColumnName = "供应商纺批";
                    }
                    if (dc.ColumnName == "LOT")
                    {
                        dc.ColumnName = "缸号";
                    }
                    if (dc.ColumnName == "WEI")
                    {
                        dc.ColumnName = "重量";
                    }
                }
                foreach (DataTable dt in ds.Tables)
                {
                    setUI = m_Data.ImportDataTable(setUI, dt);
                }
                // Slashes from the culture's short date are replaced so they are not read as
                // folder separators in the file path.
                string name = "纱线库存表" + DateTime.Today.ToShortDateString().Replace("/", "-");
                string filePath = "C:\\obvezo.w\\Report\\Warehouse\\" + name + ".xlsx";
                ExportDLL.CollectionRenderProperties.ExportTo(setUI.Tables["YARN_INVENTORY"], ExportDLL.ExportToFormat.Excel, filePath);
                // Starts Excel with the exported file path as its argument.
                System.Diagnostics.Process.Start("EXCEL.EXE", filePath);
                Yarn_Inventory.Visibility = System.Windows.Visibility.Visible;
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
                MessageBox.Show(ex.Message);
                Yarn_Inventory.Visibility = System.Windows.Visibility.Visible;
            }
        }
        private void Weaving_Click(object sender, RoutedEventArgs e)
        {

        }

    }
    /// <summary>
    /// Report-side data helper; both constructors only defer to BaseFunction, and the dictionary
    /// constructor passes the global parameters on.
    /// </summary>
    public class PlanningData : BaseFunction
    {
        public PlanningData()
        {
        }
        public PlanningData(Dictionary<string, object> DicGlobalPara)
            : base(DicGlobalPara)
        {
        }
    }
}
