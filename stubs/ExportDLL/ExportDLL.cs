// Replacement for the ExportDLL export library, which no registry serves: it writes the table with ClosedXML.
using System.Data;
using ClosedXML.Excel;
namespace www.serviciipeweb.ro.iafblog
{
    public static class ExportDLL
    {
        public enum ExportToFormat { Excel }
        public static class CollectionRenderProperties
        {
            public static void ExportTo(DataTable dt, ExportToFormat format, string fileName)
            {
                using (var workbook = new XLWorkbook())
                {
                    workbook.Worksheets.Add(dt);
                    workbook.SaveAs(fileName);
                }
            }
        }
    }
}
