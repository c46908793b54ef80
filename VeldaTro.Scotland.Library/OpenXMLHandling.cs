namespace VeldaTro.Scotland.Library
{
    #region using
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml.Spreadsheet;
    #endregion using

    /// <summary>
    /// how a data table is written to a spreadsheet
    /// </summary>
    public class DataTableOptions
    {
        public string StrSheetName { get; set; } = "Tables";
    }

    /// <summary>
    /// writing and showing spreadsheets
    /// </summary>
    public static class OpenXMLHandling
    {
        /// <summary>
        /// write a data table as the one sheet of a new spreadsheet, the column names first
        /// </summary>
        /// <param name="dto">options of the sheet</param>
        /// <param name="dt">data to write</param>
        /// <param name="strPath">path of the spreadsheet</param>
        /// <returns>the rows written, or -1 when the file could not be written</returns>
        public static int CreateExcelDocument(DataTableOptions dto, DataTable dt, string strPath)
        {
            try
            {
                using (SpreadsheetDocument sd = SpreadsheetDocument.Create(strPath, SpreadsheetDocumentType.Workbook))
                {
                    // one workbook with one sheet
                    WorkbookPart wbp = sd.AddWorkbookPart();
                    wbp.Workbook = new Workbook();
                    WorksheetPart wsp = wbp.AddNewPart<WorksheetPart>();
                    SheetData sdData = new SheetData();
                    wsp.Worksheet = new Worksheet(sdData);
                    wbp.Workbook.AppendChild(new Sheets()).Append(
                        new Sheet { Id = wbp.GetIdOfPart(wsp), SheetId = 1, Name = dto.StrSheetName });

                    // the header row then a row for each data row
                    sdData.Append(MakeRow(dt.Columns.Cast<DataColumn>().Select(dc => dc.ColumnName)));
                    foreach (DataRow dr in dt.Rows)
                    {
                        sdData.Append(MakeRow(dr.ItemArray.Select(o => o.ToString())));
                    }
                }
                return dt.Rows.Count;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return -1;
            }
        }

        /// <summary>
        /// a spreadsheet row of text cells
        /// </summary>
        private static Row MakeRow(IEnumerable<string> strValues)
        {
            return new Row(strValues.Select(strValue => new Cell
            {
                DataType = CellValues.InlineString,
                InlineString = new InlineString(new Text(strValue))
            }));
        }

        /// <summary>
        /// open a file with the system's viewer
        /// </summary>
        /// <param name="ps">settings of the program</param>
        /// <param name="strPath">file to open</param>
        public static void ViewFileInExcel(ProgramSettings ps, string strPath)
        {
            Process.Start(new ProcessStartInfo(strPath) { UseShellExecute = true });
        }
    }
}
