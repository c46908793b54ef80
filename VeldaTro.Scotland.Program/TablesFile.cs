namespace VeldaTro.Scotland.Program
{
    #region using
    using System.Linq;
    using System.Windows;
    using VeldaTro.Scotland.Library;
    #endregion using

    /// <summary>
    /// jobs on a whole tables list
    /// </summary>
    public static class TablesFile
    {
        /// <summary>
        /// check every normal table and show the faults found
        /// </summary>
        /// <param name="owner">window that owns the message</param>
        /// <param name="pdp">project of the tables</param>
        /// <param name="ps">settings of the program</param>
        /// <param name="checkOnly">true to just check - does not make other items</param>
        /// <param name="tdc">tables to check</param>
        /// <returns>true if all tables are good</returns>
        public static bool CheckClassicTables(Window owner, ProjectDataPackage pdp, ProgramSettings ps, bool checkOnly, TablesDefineClassic tdc)
        {
            // one log for all tables, preamble, footnote and syntax tables are not checked
            EntryLog el = new EntryLog(AllTexts.INF_Log_Check, tdc.StrFullPath);
            foreach (TableClassic tc in tdc.TcList.Where(CheckTablesClass.IsNormalTable))
            {
                CheckTablesClass.CheckClassicTable(pdp, tdc, tc, el);
            }

            if (el.Count == 0) return true;

            MessageBox.Show(owner, el.Text, el.StrTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
            return false;
        }
    }
}
