namespace VeldaTro.Scotland.Library
{
    /// <summary>
    /// one table definition of a tables list
    /// </summary>
    public class TableClassic
    {
        #region Constructors
        /// <summary>
        /// an empty table of a given type
        /// </summary>
        /// <param name="tct">type of table</param>
        /// <param name="level">data level of the table</param>
        public TableClassic(TableClassicType tct, int level)
        {
            Tct = tct;
            TrailerLevel = level;
        }

        /// <summary>
        /// a table with the entry as its rows, named and titled from the entry
        /// </summary>
        /// <param name="pdp">project of the entry</param>
        /// <param name="en">entry for the rows</param>
        /// <param name="level">data level of the table</param>
        public TableClassic(ProjectDataPackage pdp, QueVarEntry en, int level) : this(TableClassicType.Table, level)
        {
            StrName = en.Name;
            StrTitle = en.Text;
            IsNewGrid = CheckTablesClass.IsNewGridName(en.Name);
            ChangeRowEntry(pdp, en);
        }
        #endregion Constructors

        #region Stored
        public TableClassicType Tct { get; set; }
        public int TrailerLevel { get; set; }
        public string StrName { get; set; }
        public string StrTitle { get; set; }
        public string StrFootnote { get; set; }
        public bool IsOverlay { get; set; }
        public bool Transpose { get; set; }
        public bool IsNewGrid { get; set; }

        /// <summary>
        /// header or footer text of preamble and footnote tables
        /// </summary>
        public string StrSpecial { get; set; }
        public string StrSheet { get; set; }
        public string StrSyntax { get; set; }
        public TableArithmeticClassic TacArithmetic { get; set; }

        public Entry EntryCol { get; set; }
        public string StrColName { get; set; }
        public int BankCol { get; set; }
        public string StrColText { get; set; }
        public TableClassicFilters TcfCols { get; set; }

        public Entry EntryRow { get; private set; }
        public string StrRowName { get; set; }
        public string StrRowText { get; set; }
        public TableClassicFilters TcfRows { get; set; }
        public bool IsStatsOnly { get; set; }
        public int MaxRows { get; set; }

        public DefineTableClassic DtcFilter { get; set; }
        public string StrFilterText { get; set; }
        public string StrFilterDefUse { get; set; }
        public string StrFilterTextUse { get; set; }

        public FormatSettingList FsList { get; set; }
        public string StrWeight { get; set; }
        #endregion Stored

        #region Derived
        public bool IsSyntax => string.IsNullOrEmpty(StrSyntax) == false;
        public bool IsGrid => IsNewGrid;
        public bool IsRowResponses => EntryRow is QueVarEntry en && en.HasResponseFromList;
        public bool IsRowAValue => EntryRow is QueVarEntry en && en.IsAValue;
        public bool IsValue => IsRowAValue && IsStatsOnly == false;
        public bool IsText => EntryRow is QueVarEntry en && en.IsText;

        public string StrDisplaySyntax => StrSyntax ?? "";
        public string StrDisplayArith => TacArithmetic == null ? "" : TacArithmetic.ToStringSpaced();
        public string StrDisplayCol => BankCol > 0 ? StrColName + " " + BankCol : StrColName ?? "";
        public string StrDisplayColFilt => TcfCols.ToString();
        public string StrDisplayRow => StrRowName ?? "";
        public string StrDisplayRowFilt => TcfRows.ToString();
        public string StrDisplayFormats => FsList == null ? "" : FsList.ToString();
        public string StrDisplayQuantity => StrWeight ?? "";
        #endregion Derived

        /// <summary>
        /// set the rows of the table and the formats that kind of row takes
        /// </summary>
        /// <param name="pdp">project of the entry</param>
        /// <param name="row">entry for the rows</param>
        public void ChangeRowEntry(ProjectDataPackage pdp, Entry row)
        {
            EntryRow = row;
            StrRowName = row.Name;

            // responses are counted, values counted and averaged, texts listed
            FsList = new FormatSettingList();
            if (IsRowResponses)
            {
                FsList.Add(AllTexts.INF_Format_Count);
                FsList.Add(AllTexts.INF_Format_ColPercent);
            }
            else if (IsRowAValue)
            {
                FsList.Add(AllTexts.INF_Format_Count);
                FsList.Add(AllTexts.INF_Format_Mean);
            }
            else if (IsText)
            {
                FsList.Add(AllTexts.INF_Format_Answers);
            }
        }
    }
}
