/*
 * Tests how entries loaded from a small XML project classify their answers, how a table built from
 * an entry picks its formats, how new grid names are split, which messages the table check logs,
 * and what the spreadsheet writer puts in a file. Each test loads its own project through
 * LoadProject, so the tests share no state.
 */
namespace VeldaTro.Scotland.Tests
{
    #region using
    using System.Data;
    using System.IO;
    using System.Linq;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml.Spreadsheet;
    using VeldaTro.Scotland.Library;
    using Xunit;
    #endregion using

    public class LibraryTests
    {
        /// <summary>
        /// write a small project file and load it
        /// </summary>
        private static ProjectDataPackage LoadProject(string strLevels)
        {
            string strPath = Path.GetTempFileName();
            // The strLevels text goes inside the opening tag, so "" leaves Levels at 1. The
            // project holds Q1 with responses, AGE with numeric answers and one blank, Q2 with
            // mixed answers, Q3 with only a space, and a grid-named entry.
            File.WriteAllText(strPath, "<ProjectDataPackage" + strLevels + ">"
                + "<Question Name=\"Q1\" Text=\"Gender\"><Response>Male</Response><Response>Female</Response><Answer>1</Answer><Answer>2</Answer></Question>"
                + "<Variable Name=\"AGE\" Text=\"Age\"><Answer>34</Answer><Answer></Answer><Answer>51.5</Answer></Variable>"
                + "<Question Name=\"Q2\" Text=\"Why\"><Answer>Price</Answer><Answer>12</Answer></Question>"
                + "<Question Name=\"Q3\" Text=\"Unasked\"><Answer> </Answer></Question>"
                + "<Question Name=\"Q1#AGE\" Text=\"Age by gender\"><Answer>34</Answer></Question>"
                + "</ProjectDataPackage>");
            // The Question and Variable element names decide whether each entry becomes a
            // QuestionEntry or a VariableEntry.
            return ProjectDataPackage.Load(strPath);
        }

        [Fact]
        public void LoadedEntriesKnowTheirKind()
        {
            ProjectDataPackage pdp = LoadProject(" Levels=\"2\"");
            QueVarEntry enGender = (QueVarEntry)pdp.FindEntry("Q1");
            QueVarEntry enAge = (QueVarEntry)pdp.FindEntry("AGE");
            QueVarEntry enWhy = (QueVarEntry)pdp.FindEntry("Q2");
            QueVarEntry enNone = (QueVarEntry)pdp.FindEntry("Q3");

            Assert.Equal(2, pdp.Levels);
            Assert.Equal(1, LoadProject("").Levels);
            Assert.IsType<VariableEntry>(enAge);
            Assert.Equal(new[] { "Male", "Female" }, enGender.Responses);
            Assert.True(enGender.HasResponseFromList && enGender.HasAnswerInData && enGender.IsAValue == false);
            // The blank answer of AGE is skipped before parsing, so 34 and 51.5 alone make it a
            // value.
            Assert.True(enAge.IsAValue && enAge.IsText == false && enAge.HasResponseFromList == false);
            // "Price" does not parse as a number, so Q2 is text even though "12" does.
            Assert.True(enWhy.IsText && enWhy.IsAValue == false);
            // The single space counts as empty under IsNullOrWhiteSpace, so Q3 has no answer in
            // the data and is neither text nor value.
            Assert.False(enNone.HasAnswerInData || enNone.IsText || enNone.IsAValue);
            Assert.Null(pdp.FindEntry("Q9"));
        }

        [Fact]
        public void TableFromEntryTakesKindAndFormatsOfItsRows()
        {
            ProjectDataPackage pdp = LoadProject("");
            // The constructor calls ChangeRowEntry, so the formats are set as soon as the table
            // exists.
            TableClassic tc = new TableClassic(pdp, (QueVarEntry)pdp.FindEntry("Q1"), 1);
            Assert.Equal("Q1", tc.StrName);
            Assert.Equal("Gender", tc.StrTitle);
            Assert.True(tc.IsRowResponses && tc.IsRowAValue == false && tc.IsText == false && tc.IsGrid == false);
            Assert.Equal("Counts, Column %", tc.StrDisplayFormats);

            // ChangeRowEntry builds a new format list, so the responses formats are replaced
            // rather than added to.
            tc.ChangeRowEntry(pdp, pdp.FindEntry("AGE"));
            Assert.Equal("AGE", tc.StrRowName);
            Assert.True(tc.IsRowAValue && tc.IsValue && tc.IsRowResponses == false);
            Assert.Equal("Counts, Mean", tc.FsList.ToString());
            // IsStatsOnly turns IsValue off while IsRowAValue stays true.
            tc.IsStatsOnly = true;
            Assert.False(tc.IsValue);

            tc.ChangeRowEntry(pdp, pdp.FindEntry("Q2"));
            Assert.True(tc.IsText && tc.IsRowAValue == false);
            Assert.Equal("Answers", tc.FsList.ToString());

            Assert.True(new TableClassic(pdp, (QueVarEntry)pdp.FindEntry("Q1#AGE"), 1).IsGrid);
        }

        [Fact]
        public void NewGridNamesAndTheirEntries()
        {
            ProjectDataPackage pdp = LoadProject("");
            Assert.True(CheckTablesClass.IsNewGridName("Q1#AGE"));
            Assert.False(CheckTablesClass.IsNewGridName("#AGE"));
            Assert.False(CheckTablesClass.IsNewGridName("Q1#"));
            // Splitting on '#' gives three parts here, so the check for exactly two fails.
            Assert.False(CheckTablesClass.IsNewGridName("Q1#AGE#Q2"));
            Assert.False(CheckTablesClass.IsNewGridName("Q1"));

            Assert.True(CheckTablesClass.GetNewGridEntries(pdp, "Q1#AGE", out Entry col, out Entry row));
            Assert.Equal("Q1", col.Name);
            Assert.Equal("AGE", row.Name);
            // Q1 is found but Q9 is not, so row is null and the result is false.
            Assert.False(CheckTablesClass.GetNewGridEntries(pdp, "Q1#Q9", out col, out row));
            Assert.Null(row);
            Assert.False(CheckTablesClass.GetNewGridEntries(pdp, "Q1", out col, out row));
        }

        [Fact]
        public void TableCheckTellsEachFault()
        {
            ProjectDataPackage pdp = LoadProject("");
            TablesDefineClassic tdc = new TablesDefineClassic("Survey.xml");
            TableClassic tcGood = new TableClassic(pdp, (QueVarEntry)pdp.FindEntry("Q1"), 1);
            tcGood.StrColName = "Q2";
            tdc.TcList.Add(tcGood);
            // This preamble has no name, but IsNormalTable filters it out, so no NoName message is
            // logged.
            tdc.TcList.Add(new TableClassic(TableClassicType.Preamble, 1));
            tdc.TcList.Add(new TableClassic(pdp, (QueVarEntry)pdp.FindEntry("AGE"), 1));

            EntryLog el = new EntryLog(AllTexts.INF_Log_Check, tdc.StrFullPath);
            foreach (TableClassic tc in tdc.TcList.Where(CheckTablesClass.IsNormalTable))
            {
                CheckTablesClass.CheckClassicTable(pdp, tdc, tc, el);
            }
            Assert.Equal(0, el.Count);

            // a missing name, a second table of a name and an unknown entry
            tdc.TcList.Add(new TableClassic(TableClassicType.Table, 1));
            tdc.TcList.Add(new TableClassic(pdp, (QueVarEntry)pdp.FindEntry("Q1"), 1));
            tdc.TcList.Add(new TableClassic(pdp, (QueVarEntry)pdp.FindEntry("Q2"), 1) { StrColName = "Q9" });
            // Skip(3) checks only the three new tables, so the first three add nothing. The
            // unnamed table is a plain Table, not an AdjustTable, so it gets the NoName message.
            // The second Q1 table finds tcGood earlier in the list and logs one duplicate.
            foreach (TableClassic tc in tdc.TcList.Skip(3))
            {
                CheckTablesClass.CheckClassicTable(pdp, tdc, tc, el);
            }
            Assert.Equal(3, el.Count);
            Assert.Contains(AllTexts.INF_Check_NoName, el.Text);
            Assert.Contains(AllTexts.INF_Check_SameName + "Q1", el.Text);
            Assert.Contains("Q2" + AllTexts.INF_Check_NoEntry + "Q9", el.Text);
        }

        [Fact]
        public void SpreadsheetHoldsHeaderAndCells()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Name");
            dt.Columns.Add("Title");
            dt.Rows.Add("Q1", "Gender");
            dt.Rows.Add("AGE", "Age");
            string strPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");

            // The returned count is the two data rows; the header row is not counted.
            Assert.Equal(2, OpenXMLHandling.CreateExcelDocument(new DataTableOptions(), dt, strPath));
            using (SpreadsheetDocument sd = SpreadsheetDocument.Open(strPath, false))
            {
                string[][] strCells = sd.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Row>()
                    .Select(r => r.Elements<Cell>().Select(c => c.InnerText).ToArray()).ToArray();
                Assert.Equal(new[] { new[] { "Name", "Title" }, new[] { "Q1", "Gender" }, new[] { "AGE", "Age" } }, strCells);
            }

            // The parent path runs through a file, so the create fails with an I/O exception,
            // which the writer turns into -1.
            Assert.True(OpenXMLHandling.CreateExcelDocument(new DataTableOptions(), dt, Path.Combine(strPath, "no", "x.xlsx")) < 0);
        }
    }
}
