namespace VeldaTro.Scotland.Program
{
    #region using
    using VeldaTro.Scotland.Library;
    using VeldaTro.Scotland.Portable.Library;
    using System;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using MessageBox = System.Windows.MessageBox;
    using TextBox = System.Windows.Controls.TextBox;
    using TextDataFormat = System.Windows.TextDataFormat;
    #endregion using

    /// <summary>
    /// Interaction logic for WpfTablesWindow.xaml
    /// </summary>
    public partial class WpfTablesWindow : Window
    {
        #region Fields
        /// <summary>
        /// the project, the settings and the tables of this window
        /// </summary>
        private readonly ProjectDataPackage Pdp;
        private readonly ProgramSettings psMain;
        private readonly TablesDefineClassic tdc;

        /// <summary>
        /// whether levels are shown, and the level column's index or -1 when hidden
        /// </summary>
        private readonly TableUseLevel tul;
        private readonly int indexOfLevel;

        /// <summary>
        /// brushes for typed text and for text taken from an entry
        /// </summary>
        private readonly SolidColorBrush scbNormal = SystemColors.WindowTextBrush;
        private readonly SolidColorBrush scbDefault = Brushes.Gray;

        /// <summary>
        /// level of the last selected table, new tables take it
        /// </summary>
        private int lastSelectedLevel = 1;

        /// <summary>
        /// true while the tables list is changed, so its selection is not shown
        /// </summary>
        private bool drawingTablesList;

        private bool onlyNewGridTablesSelected;
        private bool anyNewGridTablesSelected;
        private string strTableShowingName;
        private TableClassic tcShowingNow;

        /// <summary>
        /// caret positions kept while the details are refilled
        /// </summary>
        private int caretColsEntry, caretColText, caretRowsEntry, caretRowText, caretFilterText;

        /// <summary>
        /// set while a definition, entry or text is changed in its own box
        /// </summary>
        private bool fromFilterDef, fromArithDef, changedEntryCol, changedEntryRow, changedDefFilt;
        private bool textIsLockedCol, textIsLockedRow, textIsLockedFilt;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// the tables window of a project
        /// </summary>
        /// <param name="pdp">the survey project</param>
        /// <param name="ps">settings of the program</param>
        /// <param name="tdcIn">the tables of the project</param>
        public WpfTablesWindow(ProjectDataPackage pdp, ProgramSettings ps, TablesDefineClassic tdcIn)
        {
            InitializeComponent();
            Pdp = pdp;
            psMain = ps;
            tdc = tdcIn;

            // levels are only shown when the project has more than one
            tul = Pdp.Levels > 1 ? TableUseLevel.Yes : TableUseLevel.Hide;
            if (tul == TableUseLevel.Hide)
            {
                TablesGridView.Columns.Remove(LevelColumn);
                ComboLevel.Visibility = System.Windows.Visibility.Collapsed;
                indexOfLevel = -1;
            }
            else
            {
                indexOfLevel = TablesGridView.Columns.IndexOf(LevelColumn);
                for (int level = 1; level <= Pdp.Levels; level++)
                {
                    ComboLevel.Items.Add(level);
                }
            }

            // the entries to make tables from and the tables made
            EntriesList.ItemsSource = Pdp.Entries;
            TablesListView.ItemsSource = tdc.TcList;
            ShowTablesNowSelected();
        }
        #endregion Constructor

        #region Handlers
        /// <summary>
        /// show the details of the tables now selected
        /// </summary>
        private void TablesListView_SelectionChanged(object sender, SelectionChangedEventArgs scea)
        {
            // skipped while the list is being changed
            if (drawingTablesList) return;
            ShowTablesNowSelected();
        }

        /// <summary>
        /// check the tables, faults are shown by the check itself
        /// </summary>
        private void ButtonCheck_Click(object sender, RoutedEventArgs rea)
        {
            if (AreTablesOK(true))
            {
                MessageBox.Show(this, AllTexts.INF_Check_Good, AllTexts.INF_Banner_Completed, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// write the tables to a spreadsheet and open it
        /// </summary>
        private void ButtonSpreadsheet_Click(object sender, RoutedEventArgs rea)
        {
            TablesListToSpreadsheet();
        }

        /// <summary>
        /// make tables of the type the menu item clicked holds
        /// </summary>
        private void EntriesMenu_Click(object sender, RoutedEventArgs rea)
        {
            CreateNewTablesFromSelected((TableContextCreateType)((MenuItem)rea.OriginalSource).Tag);
        }

        /// <summary>
        /// drag the selected entries out of the entries list
        /// </summary>
        private void EntriesList_MouseMove(object sender, MouseEventArgs mea)
        {
            if (mea.LeftButton != MouseButtonState.Pressed || EntriesList.SelectedItems.Count == 0) return;

            // one entry goes as its own type, several as a collection, with their names as text
            EntryCollection ec = SortSelectedEntries();
            DataObject dob = new DataObject();
            if (ec.Count == 1)
            {
                dob.SetData(ec[0].GetType().ToString() + ".WPF", ec[0]);
            }
            else
            {
                dob.SetData(typeof(EntryCollection).ToString() + ".WPF", ec);
            }
            dob.SetText(string.Join(" ", ec.Select(et => et.Name)), TextDataFormat.Text);
            DragDrop.DoDragDrop(EntriesList, dob, DragDropEffects.Copy);
        }
        #endregion Handlers

        #region Helpers
        /// <summary>
        /// show the details of the selected tables, or clear them when none is
        /// </summary>
        private void ShowTablesNowSelected()
        {
            ClearTableDetails();
            if (TablesListView.SelectedItems.Count == 0)
            {
                SetTableEnables(false);
            }
            else
            {
                // one table is shown as a selection of one
                SetManyTableDetails();
            }
        }

        /// <summary>
        /// unselect all tables without showing the change
        /// </summary>
        private void ClearSelectedNoDrawing()
        {
            drawingTablesList = true;
            TablesListView.SelectedItems.Clear();
            drawingTablesList = false;
        }

        /// <summary>
        /// find the last selected table, keep its level for new tables
        /// </summary>
        /// <returns>its index in the list, or the last index when none is selected</returns>
        private int GetLastSelectedIndex()
        {
            int index = -1;
            foreach (TableClassic tc in TablesListView.SelectedItems)
            {
                index = Math.Max(index, tdc.TcList.IndexOf(tc));
            }

            // none selected puts new tables at the end, at the first level
            if (index < 0)
            {
                lastSelectedLevel = 1;
                return tdc.TcList.Count - 1;
            }

            lastSelectedLevel = tdc.TcList[index].TrailerLevel;
            return index;
        }

        /// <summary>
        /// the selected entries in the order of the entries list
        /// </summary>
        private EntryCollection SortSelectedEntries()
        {
            EntryCollection ec = new EntryCollection();
            ec.AddRange(EntriesList.SelectedItems.Cast<Entry>().OrderBy(et => Pdp.Entries.IndexOf(et)));
            return ec;
        }

        /// <summary>
        /// put a new table in the list at the index and select it
        /// </summary>
        private void AddNewAndSelectTable(TableClassic tc, int index)
        {
            tdc.TcList.Insert(index, tc);
            TablesListView.SelectedItems.Add(tc);
        }

        /// <summary>
        /// set the filter in use of every table
        /// </summary>
        private void SetAllFiltersForCL()
        {
            EntryLog el = new EntryLog(AllTexts.INF_Log_Save, tdc.StrFullPath);
            foreach (TableClassic tc in tdc.TcList)
            {
                SetFilterForCL(el, tc, null);
            }
        }

        /// <summary>
        /// set the filter definition and text a table uses
        /// </summary>
        /// <param name="el">log of the job</param>
        /// <param name="tc">table to set</param>
        /// <param name="dtc">definition to use, or null for the table's own</param>
        private void SetFilterForCL(EntryLog el, TableClassic tc, DefineTableClassic dtc)
        {
            // the given definition, else the table's own
            DefineTableClassic dtcUse = dtc ?? tc.DtcFilter;
            tc.StrFilterDefUse = dtcUse == null ? "" : dtcUse.ToStringSpaced();

            // typed text is used, else the definition is its own text
            tc.StrFilterTextUse = string.IsNullOrWhiteSpace(tc.StrFilterText) ? tc.StrFilterDefUse : tc.StrFilterText;
        }

        /// <summary>
        /// a grid with responses in its rows also shows row percents
        /// </summary>
        private void SetFormatsForGrid(TableClassic tc)
        {
            if (tc.IsRowResponses)
            {
                tc.FsList.Add(AllTexts.INF_Format_RowPercent);
            }
        }

        /// <summary>
        /// whether an entry can be used
        /// </summary>
        /// <param name="et">entry to test</param>
        /// <param name="needResponses">true when it must have responses from a list</param>
        /// <param name="needData">true when it must have answers in the data</param>
        private bool IsEntryValid(Entry et, bool needResponses, bool needData)
        {
            if (et == null || et.IsQuestionOrVariable == false) return false;
            QueVarEntry en = (QueVarEntry)et;
            return (needResponses == false || en.HasResponseFromList) && (needData == false || en.HasAnswerInData);
        }

        /// <summary>
        /// whether at least one of the entries can be used
        /// </summary>
        private bool AreAnyEntriesValid(EntryCollection ec, bool needResponses, bool needData)
        {
            return ec.Any(et => IsEntryValid(et, needResponses, needData));
        }
        #endregion Helpers

        #region To_Set_And_Enable
        /// <summary>
        /// set the table details in the grid, the mutiple select table case
        /// </summary>
        private void SetManyTableDetails()
        {
            // as there are many selected the test is if there are new tables
            // this to avoid: absent-present-divide table exceptions
            onlyNewGridTablesSelected = true;

            string strTypeOfTable = AllTexts.INF_Table_Many + TablesListView.SelectedItems.Count.ToString();
            TypeOfTable.Content = strTypeOfTable;
            strTableShowingName = strTypeOfTable;
            tcShowingNow = null;

            // items which all must be the same
            // diff means varies / different contents
            bool foundAtCL = false;
            // Each diff flag is three-state: false means no selected table had the item, true
            // means every table that had it shared the same value (held in the matching same
            // variable), null means at least two values differed.
            bool? diffTranspose = false;
            bool? diffUserSheet = false;
            bool? diffHeaders = false;
            bool? diffFooters = false;
            bool? diffSyntax = false;
            bool? diffName = false;
            bool? diffOverlay = false;
            bool? diffLevel = false;
            bool? diffTitle = false;
            bool? diffFoot = false;
            bool? diffArith = false;
            bool? diffColName = false;
            bool? diffIsCol = false;
            bool? diffBank = false;
            bool? diffIsColText = false;
            bool? diffColText = false;
            bool? diffUseColF = false;
            bool? diffShowColF = false;
            bool? diffRowName = false;
            bool? diffStatsOnly = false;
            bool? diffIsMaxRows = false;
            bool? diffIsRowText = false;
            bool? diffMaxRows = false;
            bool? diffRowText = false;
            bool? diffUseRowF = false;
            bool? diffShowRowF = false;
            bool? diffDefFilt = false;
            bool? diffIsFilterText = false;
            bool? diffTexFilt = false;
            bool? diffFormat = false;
            bool? diffWeight = false;

            // The same variables only hold a meaningful value while the matching diff flag is
            // true; their starting values are never shown because ShowVaries writes blanks or
            // false when the flag is still false.
            bool sameTranspose = false;
            string sameUserSheet = null;
            string sameHeader = null;
            string sameFooter = null;
            string sameSyntax = null;
            string sameName = null;

            bool sameOverlay = false;
            int sameLevel = 0;
            string sameTitle = null;
            string sameFoot = null;
            string sameArith = null;
            string sameColName = null;

            bool sameIsCol = false;
            int sameBank = 0;
            bool sameIsColText = false;
            string sameColText = null;
            bool sameUseColF = false;
            bool sameShowColF = false;

            string sameRowName = null;
            bool sameIsMaxRows = false;
            bool sameStatsOnly = false;
            bool sameIsRowText = false;
            int sameMaxRows = 0;
            string sameRowText = null;
            bool sameUseRowF = false;
            bool sameShowRowF = false;

            string sameDefFilt = null;
            bool sameIsFilterText = false;
            string sameTexFilt = null;
            string sameFormat = null;
            string sameWeight = null;

            // Each selected table is folded into the diff/same pairs; preamble, footnote and
            // syntax tables feed only their own fields and skip the rest of the loop, so a
            // selection of only those leaves foundAtCL false and the normal table controls
            // disabled.
            foreach (TableClassic tc in TablesListView.SelectedItems)
            {
                if (tc.Tct == TableClassicType.Preamble)               // standard preamble table
                {
                    SetVaries(tc.StrSpecial, ref diffHeaders, ref sameHeader);
                    SetVaries(tc.StrSheet, ref diffUserSheet, ref sameUserSheet);
                    continue;
                }

                if (tc.Tct == TableClassicType.Footnote)             // standard footnote table
                {
                    SetVaries(tc.StrSpecial, ref diffFooters, ref sameFooter);
                    continue;
                }

                if (tc.IsSyntax)
                {
                    SetVaries(tc.StrSyntax, ref diffSyntax, ref sameSyntax);
                    continue;
                }

                // everything from here one is a normal table type
                foundAtCL = true;

                // check if only new grid tables are selected
                // as this is done after transpose is still in classic state
                if (tc.IsNewGrid)
                {
                    anyNewGridTablesSelected = true;
                }
                else
                {
                    // One classic table clears the flag for the whole selection; it is set true
                    // before the loop so it only stays true when every normal table is a new grid.
                    onlyNewGridTablesSelected = false;
                }

                if (tc.IsNewGrid && tc.IsRowResponses)
                {
                    // Transpose is only tallied for new grid tables with row responses, so
                    // diffTranspose stays false and the checkbox stays collapsed when none of
                    // those is selected.
                    SetVaries(tc.Transpose, ref diffTranspose, ref sameTranspose);
                }

                // all tables except ADJUST have a name
                SetVaries(tc.StrName, ref diffName, ref sameName);

                // all except YEAR and ADJUST have an overlay tick
                SetVaries(tc.IsOverlay, ref diffOverlay, ref sameOverlay);

                // all except YEAR have a althouth ADJUST has no level at the moment!
                if (indexOfLevel >= 0 && tc.Tct != TableClassicType.AdjustTable)
                {
                    // Level is only tallied when the level column exists and for non adjust
                    // tables; a selection of only adjust tables leaves diffLevel false and the
                    // combo text blank.
                    SetVaries(tc.TrailerLevel, ref diffLevel, ref sameLevel);
                }

                // all types have a title and footnote
                SetVaries(tc.StrTitle, ref diffTitle, ref sameTitle);
                SetVaries(tc.StrFootnote, ref diffFoot, ref sameFoot);

                // ADJUST has arithmetic
                if (tc.Tct == TableClassicType.AdjustTable)
                {
                    SetVaries(tc.TacArithmetic.ToStringSpaced(), ref diffArith, ref sameArith);
                }

                // all tables have columns in some way
                SetVaries(tc.StrColName, ref diffColName, ref sameColName);

                // not all tables have a bank of columns
                if (!tc.IsGrid)
                {
                    // only one column so not used, has real entry
                    // and only one bank
                    bool isCol = (tc.EntryCol != null && tc.BankCol > 0);
                    // isCol is tallied only for non grid tables, and the bank only when isCol is
                    // true, so the bank reflects just the tables that have a real single column.
                    SetVaries(isCol, ref diffIsCol, ref sameIsCol);
                    if (isCol)
                    {
                        SetVaries(tc.BankCol, ref diffBank, ref sameBank);
                    }
                }

                // all tables have a text entry for columns, eventually
                bool isText = !string.IsNullOrWhiteSpace(tc.StrColText);
                SetVaries(isText, ref diffIsColText, ref sameIsColText);

                // When no text was typed the text of the column entry is compared instead, so a
                // typed text and an entry text that read the same count as the same.
                if (!isText)
                {
                    if (tc.EntryCol != null)
                    {
                        SetVaries(tc.EntryCol.Text, ref diffColText, ref sameColText);
                    }
                }
                else
                {
                    SetVaries(tc.StrColText, ref diffColText, ref sameColText);
                }

                bool useFilt, showFilt;

                // Use filter is ticked for Row or Both, show filter only for Both; any other value
                // leaves both unticked.
                useFilt = tc.TcfCols == TableClassicFilters.Row
                    || tc.TcfCols == TableClassicFilters.Both;
                showFilt = tc.TcfCols == TableClassicFilters.Both;
                SetVaries(useFilt, ref diffUseColF, ref sameUseColF);
                SetVaries(showFilt, ref diffShowColF, ref sameShowColF);

                // all tables have rows in some way
                SetVaries(tc.StrRowName, ref diffRowName, ref sameRowName);

                // not all tables have stats - filter
                if (tc.IsRowAValue)
                {
                    SetVaries(tc.IsStatsOnly, ref diffStatsOnly, ref sameStatsOnly);
                }

                // not all stats can show maximum rows
                SetVaries(tc.IsValue || tc.IsText, ref diffIsMaxRows, ref sameIsMaxRows);
                // Max rows is compared only for value or text tables, but whether a table has max
                // rows at all is tallied for every table so a mix shows as varies.
                if (tc.IsValue || tc.IsText)
                {
                    SetVaries(tc.MaxRows, ref diffMaxRows, ref sameMaxRows);
                }

                // all tables have a text entry for rows, eventually
                isText = !string.IsNullOrWhiteSpace(tc.StrRowText);
                SetVaries(isText, ref diffIsRowText, ref sameIsRowText);

                if (!isText)
                {
                    if (tc.EntryRow != null)
                    {
                        SetVaries(tc.EntryRow.Text, ref diffRowText, ref sameRowText);
                    }
                }
                else
                {
                    SetVaries(tc.StrRowText, ref diffRowText, ref sameRowText);
                }

                useFilt = tc.TcfRows == TableClassicFilters.Row
                    || tc.TcfRows == TableClassicFilters.Both;
                showFilt = tc.TcfRows == TableClassicFilters.Both;

                SetVaries(useFilt, ref diffUseRowF, ref sameUseRowF);
                SetVaries(showFilt, ref diffShowRowF, ref sameShowRowF);

                // all tables have filter defs
                string strDefFilt = "";
                // Tables without a filter definition count as an empty string, so they differ from
                // tables that have one.
                if (tc.DtcFilter != null)
                {
                    strDefFilt = tc.DtcFilter.ToStringSpaced();
                }
                SetVaries(strDefFilt, ref diffDefFilt, ref sameDefFilt);

                // all tables have a text entry for filters, eventually
                isText = !string.IsNullOrWhiteSpace(tc.StrFilterText);
                SetVaries(isText, ref diffIsFilterText, ref sameIsFilterText);

                if (!isText)
                {
                    if (tc.StrFilterTextUse != null)
                    {
                        SetVaries(tc.StrFilterTextUse, ref diffTexFilt, ref sameTexFilt);
                    }
                }
                else
                {
                    SetVaries(tc.StrFilterText, ref diffTexFilt, ref sameTexFilt);
                }

                // all tables have formats
                string strDefFormats = "";
                // A missing format list also counts as an empty string for the comparison.
                if (tc.FsList != null)
                {
                    strDefFormats = tc.FsList.ToString();
                }

                SetVaries(strDefFormats, ref diffFormat, ref sameFormat);

                // only some tables have quantity which must be same
                SetVaries(tc.StrWeight, ref diffWeight, ref sameWeight);
            } // end of foreach

            // Enables are reset before the results are shown, because the branches below only
            // switch some controls back on.
            SetTableEnables(foundAtCL);

            // Row entry is blocked after SetTableEnables, which would otherwise have enabled it
            // for normal tables.
            if (onlyNewGridTablesSelected)
            {
                // not allow rows entry in these cases
                ButtonRow.IsEnabled = false;
                RowsEntry.IsEnabled = false;
            }

            // now all selected row detail controls are shown
            // with either the same detail, different (varies)
            // or switched off
            // and all the enables set as well
            if (diffTranspose != false)
            {
                CheckBoxTranspose.Visibility = System.Windows.Visibility.Visible;
                ShowVaries(diffTranspose, sameTranspose, CheckBoxTranspose);
                CheckBoxTranspose.IsEnabled = true;
            }
            else
            {
                CheckBoxTranspose.Visibility = System.Windows.Visibility.Collapsed;
            }

            // The sheet name is shown inside the header set, so it is only visible when a preamble
            // table is among the selection.
            if (diffHeaders != false)
            {
                HeaderSet.Visibility = System.Windows.Visibility.Visible;
                ShowVaries(diffUserSheet, sameUserSheet, SheetName);
                ShowVaries(diffHeaders, sameHeader, HeaderText);
            }
            else
            {
                HeaderSet.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (diffFooters != false)
            {
                FooterSet.Visibility = System.Windows.Visibility.Visible;
                ShowVaries(diffFooters, sameFooter, FooterText);
            }
            else
            {
                FooterSet.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (diffSyntax != false)
            {
                SyntaxSet.Visibility = System.Windows.Visibility.Visible;
                ShowVaries(diffSyntax, sameSyntax, SyntaxText);
            }
            else
            {
                SyntaxSet.Visibility = System.Windows.Visibility.Collapsed;
            }

            // allow name entry, only in the indiviudal case
            TableName.IsEnabled = false;

            if (foundAtCL)
            {
                ShowVaries(diffName, sameName, TableName);
                ShowVaries(diffOverlay, sameOverlay, Overlay);

                // all except YEAR and ADJUST have a level
                if (indexOfLevel >= 0)
                {
                    if (diffLevel == null)
                    {
                        ComboLevel.Text = AllTexts.INF_List_Varies;
                    }
                    else if (diffLevel == false)
                    {
                        ComboLevel.Text = "";
                    }
                    else
                    {
                        // the same
                        // first item (index 0) in the combo box is Use Default
                        // the show items in the combo box are always Use Default and actual levels
                        int indexShow = sameLevel;

                        // if not showing Use Default so, remove that item
                        if (tul == TableUseLevel.Yes)
                        {
                            indexShow--;
                        }

                        ComboLevel.SelectedIndex = indexShow;
                    }
                }

                // all types have a title and footnote
                ShowVaries(diffTitle, sameTitle, TitleText);
                ShowVaries(diffFoot, sameFoot, FootnoteText);

                // ADJUST has arithmetic
                if (diffArith != false)
                {
                    ArithmeticSet.Visibility = System.Windows.Visibility.Visible;
                    ButtonArithmetic.IsEnabled = true;
                    ArithmeticDef.IsEnabled = true;
                    ShowVaries(diffArith, sameArith, ArithmeticDef);
                }
                else
                {
                    ArithmeticSet.Visibility = System.Windows.Visibility.Collapsed;
                }

                // all tables have columns and entry field
                ShowVaries(diffColName, sameColName, ColsEntry);
                // The caret position saved in ClearTableDetails is restored after the text is
                // refilled.
                ColsEntry.CaretIndex = caretColsEntry;

                // not all tables have a banks
                ShowVaries(diffIsCol, sameIsCol, SingleColumn);
                if (diffIsCol == null || sameIsCol)
                {
                    ShowVaries(diffBank, sameBank, WhichColumn);
                    LabelWhichColumn.IsEnabled = true;
                    WhichColumn.IsEnabled = true;
                }

                // the column text, in each case first find which text to show
                ShowVaries(diffColText, sameColText, ColText);
                // When every table has typed text it is shown normally; when none has, the entry
                // text is shown in the default brush with the caret at the start to mark it as not
                // typed.
                if (diffIsColText != null && diffIsColText == true)
                {
                    if (sameIsColText)
                    {
                        // text entered, written normally
                        ColText.CaretIndex = caretColText;
                    }
                    else
                    {
                        // text entered and is locked, written gray italic
                        ColText.Foreground = scbDefault;
                        ColText.CaretIndex = 0;
                    }
                }

                // not all tables have filters
                ShowVaries(diffUseColF, sameUseColF, UseColFilter);
                ShowVaries(diffShowColF, sameShowColF, ShowColFilter);

                // all tables have rows
                // entry for text is used data values - no entry box
                ShowVaries(diffRowName, sameRowName, RowsEntry);
                RowsEntry.CaretIndex = caretRowsEntry;

                // not all stats tables have stat only feature - filter
                if (diffStatsOnly != false)
                {
                    StatsOnly.IsEnabled = true;
                    ShowVaries(diffStatsOnly, sameStatsOnly, StatsOnly);
                }

                // not all types have maximum rows, stats that show common answers
                // in rows can use this feature
                if (diffIsMaxRows == null || sameIsMaxRows)
                {
                    LabelMaxRows.IsEnabled = true;
                    MaxRows.IsEnabled = true;
                }

                // Max rows is written even when no selected table has it, which leaves the box
                // blank.
                ShowVaries(diffMaxRows, sameMaxRows, MaxRows);

                // the row text, in each case first find which text to show
                ShowVaries(diffRowText, sameRowText, RowText);
                if (diffIsRowText != null && diffIsRowText == true)
                {
                    if (sameIsRowText)
                    {
                        // text entered, written normally
                        RowText.CaretIndex = caretRowText;
                    }
                    else
                    {
                        // text entered and is locked, written gray italic
                        RowText.Foreground = scbDefault;
                        RowText.CaretIndex = 0;
                    }
                }

                // not all tables have filters
                ShowVaries(diffUseRowF, sameUseRowF, UseRowFilter);
                ShowVaries(diffShowRowF, sameShowRowF, ShowRowFilter);

                // all tables have filter defs, but they are changed
                // dragging a definition so are not handled here
                // at the moment when dragging not constantly changing
                // it can be moved here which would mean it is automatically
                // handled - change in the year table is inner then outer
                // this means that the change is not allowed to clear
                // this entry field
                if (fromFilterDef == false)
                {
                    ShowVaries(diffDefFilt, sameDefFilt, FilterDef);
                }

                ShowVaries(diffTexFilt, sameTexFilt, FilterText);
                if (diffIsFilterText != null && diffIsFilterText == true)
                {
                    if (sameIsFilterText)
                    {
                        // text entered, written normally
                        FilterText.CaretIndex = caretFilterText;
                    }
                    else
                    {
                        // text entered and is locked, gray italic
                        FilterText.Foreground = scbDefault;
                        FilterText.CaretIndex = 0;
                    }
                }

                ShowVaries(diffFormat, sameFormat, Formats);
                ShowVaries(diffWeight, sameWeight, Quantity);
            }
        }

        /// <summary>
        /// find if the strings are the same
        /// </summary>
        /// <param name="strThisText">latest string to compare</param>
        /// <param name="found">true if this string was the same as previous</param>
        /// <param name="strSameText">string compared against</param>
        private void SetVaries(string strThisText, ref bool? found, ref string strSameText)
        {
            // test for differences in item under questioning
            if (found != null)
            {
                if (found == false)
                {
                    // always set the first
                    found = true;
                    strSameText = strThisText;
                }
                else
                {
                    // string.Compare is culture aware and treats null as less than any string, so
                    // a null and an empty string count as different values here.
                    if (string.Compare(strThisText, strSameText) != 0)
                    {
                        // found differences
                        found = null;
                    }
                }
            }
        }

        /// <summary>
        /// keep score if the integer are the same, overloaded
        /// </summary>
        /// <param name="valueThis">latest value to compare</param>
        /// <param name="found">true if this value was the same as last time</param>
        /// <param name="valueSame">value that was used for comparison</param>
        private void SetVaries(int valueThis, ref bool? found, ref int valueSame)
        {
            // test for differences in item under questioning
            if (found != null)
            {
                if (found == false)
                {
                    // always set the first
                    found = true;
                    valueSame = valueThis;
                }
                else
                {
                    if(valueThis != valueSame)
                    {
                        // found differences
                        found = null;
                    }
                }
            }
        }

        /// <summary>
        /// keep score if the booleans are all the same, overloaded
        /// </summary>
        /// <param name="boolThis">latest boolean to compare</param>
        /// <param name="found">true if this boolean was the same as last time</param>
        /// <param name="boolSame">boolean that was used for comparison</param>
        private void SetVaries(bool boolThis, ref bool? found, ref bool boolSame)
        {
            // test for differences in item under questioning
            if (found != null)
            {
                if (found == false)
                {
                    // always set the first
                    found = true;
                    boolSame = boolThis;
                }
                else
                {
                    if(boolThis != boolSame)
                    {
                        // found differences
                        found = null;
                    }
                }
            }
        }

        /// <summary>
        /// Calculate how each string should be shown after test
        /// </summary>
        /// <param name="found">true if the same false if not at all or null if varies</param>
        /// <param name="strSameText">string applicable to the differences</param>
        /// <param name="tbShow">text box to write to</param>
        private void ShowVaries(bool? found, string strSameText, TextBox tbShow)
        {
            if (found == null)
            {
                // test showed a difference in that selected entries
                tbShow.Text = AllTexts.INF_List_Varies;
            }
            else if (found == true)
            {
                // if found is true then all entries selected had the same item
                tbShow.Text = strSameText;
            }
            else
            {
                // if found is false then absolutely none of the items selected had
                // that item this include empty lists
                tbShow.Text = "";
            }
        }

        /// <summary>
        /// Calculate how each number should be shown after test
        /// </summary>
        /// <param name="found">true if the same false if not at all or null if varies</param>
        /// <param name="valueSame">value applicable to the differences</param>
        /// <param name="tbShow">text box to write to</param>
        private void ShowVaries(bool? found, int valueSame, TextBox tbShow)
        {
            if (found == null)
            {
                // test showed a difference in that selected entries
                tbShow.Text = AllTexts.INF_List_Varies;
            }
            else if (found == true)
            {
                // if found is true then all entries selected had the same item
                tbShow.Text = valueSame.ToString();
            }
            else
            {
                // if found is false then absolutely none of the items selected had
                // that item, so nothing is shown
                tbShow.Text = "";
            }
        }

        /// <summary>
        /// Calculate how each boolean should be shown after test
        /// </summary>
        /// <param name="found">true if the same false if not at all or null if varies</param>
        /// <param name="boolSame">value applicable to the differences</param>
        /// <param name="cbShow">check box to write to</param>
        private void ShowVaries(bool? found, bool boolSame, CheckBox cbShow)
        {
            if (found == null)
            {
                // test showed a difference in that selected entries
                cbShow.IsChecked = null;
            }
            else if (found == true)
            {
                // if found is true then all entries selected had the same item
                cbShow.IsChecked = boolSame;
            }
            else
            {
                // if found is false then absolutely none of the items selected had
                // that item, so as an boolean = false
                cbShow.IsChecked = false;
            }
        }

        /// <summary>
        /// clear all the spreadsheet items when nothing is selected
        /// </summary>
        private void ClearTableDetails()
        {
            onlyNewGridTablesSelected = false;
            anyNewGridTablesSelected = false;

            // clear these table details
            SyntaxText.Text = "";
            // The level combo is not touched when levels are hidden.
            if (tul != TableUseLevel.Hide) ComboLevel.SelectedIndex = 0;

            // not for arithmetic as this is a child name which is entered when arithmetic selected
            TableName.Text = "";
            TitleText.Text = "";
            FootnoteText.Text = "";

            // The arithmetic definition is kept while it is being edited from the arithmetic
            // definition itself.
            if (fromArithDef == false) // special case
            {
                ArithmeticDef.Text = "";
                ButtonArithmeticDefImage.Source = null;
                ButtonArithmeticDef.IsEnabled = false;
            }

            caretColsEntry = ColsEntry.CaretIndex;
            ColsEntry.Text = "";
            ButtonColCheckImage.Source = null;
            ButtonColCheck.IsEnabled = false;

            SingleColumn.IsChecked = false;
            caretColText = ColText.CaretIndex;

            // locked column text at previous time
            if (changedEntryCol == false || textIsLockedCol == false)
            {
                ColText.Text = "";
            }

            // assume it happens later
            changedEntryCol = false;

            UseColFilter.IsChecked = false;
            ShowColFilter.IsChecked = false;
            WhichColumn.Text = "";
            ButtonWhichColumnImage.Source = null;
            ButtonWhichColumn.IsEnabled = false;

            caretRowsEntry = RowsEntry.CaretIndex;
            RowsEntry.Text = "";
            ButtonRowCheckImage.Source = null;
            ButtonRowCheck.IsEnabled = false;
            StatsOnly.IsChecked = false;
            caretRowText = RowText.CaretIndex;

            // locked row text at previous time
            if (changedEntryRow == false || textIsLockedRow == false)
            {
                RowText.Text = "";
            }

            // assume it happens later
            changedEntryRow = false;

            UseRowFilter.IsChecked = false;
            ShowRowFilter.IsChecked = false;
            MaxRows.Text = "";
            ButtonMaxRowsImage.Source = null;
            ButtonMaxRows.IsEnabled = false;
            caretFilterText = FilterText.CaretIndex;

            // The filter definition is kept during its own change, as in SetManyTableDetails.
            if (fromFilterDef == false) // special case
            {
                FilterDef.Text = "";
                ButtonFilterDefImage.Source = null;
                ButtonFilterDef.IsEnabled = false;
            }

            // locked filter text at last time
            if (changedDefFilt == false || textIsLockedFilt == false)
            {
                FilterText.Text = "";
            }

            // assume it happens later
            changedDefFilt = false;

            Formats.Text = "";
            ButtonFormatsDefImage.Source = null;
            ButtonFormatsDef.IsEnabled = false;
            Quantity.Text = "";
            ButtonQuantityCheckImage.Source = null;
            ButtonQuantityCheck.IsEnabled = false;
        }

        /// <summary>
        /// Set which controls in the window to be available
        /// </summary>
        /// <param name="enable">true if at least one normal table selected</param>
        private void SetTableEnables(bool enable)
        {
            // set default forecolours
            ColText.Foreground = scbNormal;
            RowText.Foreground = scbNormal;
            FilterText.Foreground = scbNormal;

            CheckBoxTranspose.IsEnabled = false;
            CheckBoxTranspose.Visibility = System.Windows.Visibility.Collapsed; // through a flag then this is set per transpose
            ButtonArithmetic.IsEnabled = false;
            // When levels are hidden the combo is left alone; when disabled its text is cleared.
            if (tul != TableUseLevel.Hide)
            {
                ComboLevel.IsEnabled = enable;
                if (enable == false)
                {
                    ComboLevel.Text = "";
                }
            }

            TableName.IsEnabled = enable;
            Overlay.IsEnabled = enable;

            TitleText.IsEnabled = enable;
            FootnoteText.IsEnabled = enable;

            ColumnSet.IsEnabled = enable;
            ButtonColumn.IsEnabled = enable;
            ColsEntry.IsEnabled = enable;

            SingleColumn.IsEnabled = enable;
            UseColFilter.IsEnabled = enable;
            ShowColFilter.IsEnabled = enable;

            RowSet.IsEnabled = enable;
            ButtonRow.IsEnabled = enable;
            RowsEntry.IsEnabled = enable;

            UseRowFilter.IsEnabled = enable;
            ShowRowFilter.IsEnabled = enable;

            FilterSet.IsEnabled = enable;

            Formats.IsEnabled = enable;
            ButtonFormats.IsEnabled = enable;
            Quantity.IsEnabled = enable;
            ButtonQuantity.IsEnabled = enable;

            // make sure none of these can be set
            LabelWhichColumn.IsEnabled = false;
            WhichColumn.IsEnabled = false;
            StatsOnly.IsEnabled = false;
            LabelMaxRows.IsEnabled = false;
            MaxRows.IsEnabled = false;
        }
        #endregion To_Set_And_Enable

        /// <summary>
        /// test if the table definitions are good, produce common error messages
        /// </summary>
        /// <param name="checkOnly">true to just check - does not make other items</param>
        /// <returns>true if all defines are good</returns>
        private bool AreTablesOK(bool checkOnly)
        {
            // Check only mode asks the check not to build other items; any failure returns false.
            if (TablesFile.CheckClassicTables(this, Pdp, psMain, checkOnly, tdc) == false) return false;
            return true;
        }

        /// <summary>
        /// write the current set of tables to a spreadsheet
        /// </summary>
        private void TablesListToSpreadsheet()
        {
            try
            {
                // Filters are set first so the display strings written below are current.
                SetAllFiltersForCL(); // in case anything to be displayed
                // An empty list shows a message and writes no file.
                if (tdc.TcList.Count == 0)
                {
                    MessageBox.Show(AllTexts.INF_Log_Nothing, AllTexts.INF_Banner_Completed, MessageBoxButton.OK, MessageBoxImage.Asterisk); return;
                }

                DataTable dt = new DataTable();

                // columns from the display grids
                dt.Columns.Add(new DataColumn((string)LabelSyntax.Content, System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn(LabelTableName.Text, System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn(LabelTitle.Text, System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn(LabelFootnote.Text, System.Type.GetType("System.String")));

                dt.Columns.Add(new DataColumn((string)ButtonArithmetic.Content, System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn((string)ButtonColumn.Content, System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn(LabelColText.Text, System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn(AllTexts.INF_Table_ColFilter, System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn((string)ButtonRow.Content, System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn(LabelRowText.Text, System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn(AllTexts.INF_Table_RowFilter, System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn((string)ButtonFilter.Content, System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn(LabelFilterText.Text, System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn((string)ButtonFormats.Content, System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn((string)ButtonQuantity.Content, System.Type.GetType("System.String")));

                // The row values must follow the same order as the columns added above, because
                // each value is written by position.
                foreach (TableClassic tc in tdc.TcList)
                {
                    DataRow dr = dt.NewRow();
                    int column = 0;

                    dr[column++] = tc.StrDisplaySyntax;
                    dr[column++] = tc.StrName;
                    dr[column++] = tc.StrTitle;
                    dr[column++] = tc.StrFootnote;
                    dr[column++] = tc.StrDisplayArith;
                    dr[column++] = tc.StrDisplayCol;
                    dr[column++] = tc.StrColText;
                    dr[column++] = tc.StrDisplayColFilt;
                    dr[column++] = tc.StrDisplayRow;
                    dr[column++] = tc.StrRowText;
                    dr[column++] = tc.StrDisplayRowFilt;
                    dr[column++] = tc.StrFilterDefUse;
                    dr[column++] = tc.StrFilterTextUse;
                    dr[column++] = tc.StrDisplayFormats;
                    dr[column++] = tc.StrDisplayQuantity;
                    // all calculated fields are purely for display so ignored

                    dt.Rows.Add(dr);
                }

                DataTableOptions dto = new DataTableOptions();

                // rewrite and open a spreadsheet
                string strDisplayPath = tdc.StrFullPath.Substring(0,tdc.StrFullPath.LastIndexOf('.')) + " Display.xlsx";
                // A negative result means the document was not written, so no viewer is opened.
                if (OpenXMLHandling.CreateExcelDocument(dto, dt, strDisplayPath) >= 0)
                {
                    OpenXMLHandling.ViewFileInExcel(psMain, strDisplayPath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, AllTexts.INF_Banner_Screen, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// make a new table or tables from selected entries
        /// </summary>
        /// <param name="tcct">what type of table to make</param>
        private void CreateNewTablesFromSelected(TableContextCreateType tcct)
        {
            try
            {
                // record index so new tables go in after the last selected
                int index = GetLastSelectedIndex() + 1;

                // add an index to the user selected variable example - needed to pick up changed quantity
                EntryCollection ecSort = SortSelectedEntries();

                // when adding new item items we unselect all the others
                // however this must stay here until all preparation is done
                // to avoid losing display items
                ClearSelectedNoDrawing();
                // The list is kept from redrawing while tables are added; the flag is cleared and
                // the list redrawn after the catch, so this also happens after an error.
                drawingTablesList = true;

                // get the table defines to use, used for grid type only
                foreach (Entry et in ecSort)
                {
                    if (et != null && et.IsQuestionOrVariable)
                    {
                        // get a local version of the entry
                        QueVarEntry en = (QueVarEntry)et;

                        // Column tables are only made for entries with responses from a list; each
                        // new table takes the entry as its column.
                        if (tcct == TableContextCreateType.Cols)
                        {
                            // cols only responses means all entries must be questions or variables
                            // which means everything is valid
                            if (en.HasResponseFromList)
                            {
                                TableClassic tc = new TableClassic(TableClassicType.Table, lastSelectedLevel);

                                // value in name and columns used same as the explicit other version
                                // add one scroll to index
                                tc.StrName = en.Name;
                                tc.EntryCol = en;
                                tc.StrColName = en.Name;
                                AddNewAndSelectTable(tc, index++);
                            }
                        }
                        else if (tcct == TableContextCreateType.Rows)
                        {
                            // no need to test for survey grid types
                            // only create if all real data available
                            if (en.HasAnswerInData)
                            {
                                // not all of these have all formats
                                TableClassic tc = new TableClassic(Pdp, en, lastSelectedLevel);

                                // add one scroll to index
                                AddNewAndSelectTable(tc, index++);
                            }
                        }
                        else if (tcct == TableContextCreateType.Grid || tcct == TableContextCreateType.Mixed)
                        {
                            // only if real data available
                            if (en.HasAnswerInData)
                            {
                                // except for new grid type independent
                                // can only be directly when names appropriate
                                if (CheckTablesClass.IsNewGridName(en.Name))
                                {
                                    if (CheckTablesClass.GetNewGridEntries(
                                        Pdp, en.Name, out Entry col, out Entry row))
                                    {
                                        // get a local version of the entry
                                        TableClassic tc = new TableClassic(Pdp, en, lastSelectedLevel);

                                        // Texts are cleared so the column and row entries give the
                                        // texts, and the filters and formats are set for the grid
                                        // before the table is added.
                                        tc.StrColText = null;
                                        tc.StrRowText = null;
                                        tc.StrColName = col.Name;
                                        tc.EntryCol = col;
                                        tc.StrRowName = row.Name;
                                        tc.ChangeRowEntry(Pdp, row);

                                        // new grid filters
                                        EntryLog el = new EntryLog(AllTexts.INF_Log_Save, "");

                                        SetFilterForCL(el, tc, null);
                                        SetFormatsForGrid(tc);

                                        // add one scroll to index
                                        AddNewAndSelectTable(tc, index++);
                                    }
                                }
                                else
                                {
                                    TableClassic tc = new TableClassic(Pdp, en, lastSelectedLevel);

                                    // add one scroll to index
                                    AddNewAndSelectTable(tc, index++);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, AllTexts.INF_Banner_Screen, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // restore screen
            drawingTablesList = false;
            ShowTablesNowSelected();
        }

        /// <summary>
        /// routine to test whether to change the cursor when dragging an item into cols entry box
        /// </summary>
        private void ColsEntry_DragEnter(object sender, DragEventArgs dea)
        {
            try
            {
                // The effect stays None unless the dragged data passes the checks below, which
                // stops the drop.
                dea.Effects = DragDropEffects.None;  //Default is no action allowed

                bool ok = false;

                // get the question node equivalent
                if (dea.Data.GetDataPresent(typeof(QuestionEntry).ToString() + ".WPF"))
                {
                    QuestionEntry et = (QuestionEntry)dea.Data.GetData(typeof(QuestionEntry).ToString() + ".WPF");

                    // test only that this is a valid response entry, or variable with responses
                    ok = IsEntryValid(et, true, false);
                }
                else if (dea.Data.GetDataPresent(typeof(VariableEntry).ToString() + ".WPF"))
                {
                    VariableEntry et = (VariableEntry)dea.Data.GetData(typeof(VariableEntry).ToString() + ".WPF");

                    // test only that this is a valid response entry, or variable with responses
                    // not need to test if there is an answer in the data, all values can be counted
                    ok = IsEntryValid(et, true, false);
                }
                else if (dea.Data.GetDataPresent(typeof(EntryCollection).ToString() + ".WPF")
                    && TablesListView.SelectedItems.Count == 1)
                {
                    EntryCollection ec = (EntryCollection)dea.Data.GetData(typeof(EntryCollection).ToString() + ".WPF");

                    // test only that this is a valid response entry, or variable with responses
                    ok = AreAnyEntriesValid(ec, true, false);
                }

                if (ok) dea.Effects = DragDropEffects.Copy;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, AllTexts.INF_Banner_Request, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }

            // mark as event as handled, so TreeView1_DragOver will not trigger
            dea.Handled = true;
        }
    } // end of class

} // end of namespace
