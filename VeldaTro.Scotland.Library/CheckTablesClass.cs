namespace VeldaTro.Scotland.Library
{
    /// <summary>
    /// the rules a table definition must keep
    /// </summary>
    public static class CheckTablesClass
    {
        /// <summary>
        /// a new grid entry is named column entry # row entry, both parts given
        /// </summary>
        /// <param name="strName">name of the entry</param>
        public static bool IsNewGridName(string strName)
        {
            if (strName == null) return false;
            string[] strParts = strName.Split('#');
            return strParts.Length == 2 && strParts[0].Length > 0 && strParts[1].Length > 0;
        }

        /// <summary>
        /// find the column and row entries of a new grid entry
        /// </summary>
        /// <param name="pdp">project holding the entries</param>
        /// <param name="strName">name of the new grid entry</param>
        /// <param name="col">the column entry, or null</param>
        /// <param name="row">the row entry, or null</param>
        /// <returns>true when both entries are in the project</returns>
        public static bool GetNewGridEntries(ProjectDataPackage pdp, string strName, out Entry col, out Entry row)
        {
            col = null;
            row = null;
            if (IsNewGridName(strName) == false) return false;

            string[] strParts = strName.Split('#');
            col = pdp.FindEntry(strParts[0]);
            row = pdp.FindEntry(strParts[1]);
            return col != null && row != null;
        }

        /// <summary>
        /// a normal table, not a preamble, footnote or syntax table
        /// </summary>
        public static bool IsNormalTable(TableClassic tc)
        {
            return tc.Tct != TableClassicType.Preamble && tc.Tct != TableClassicType.Footnote && tc.IsSyntax == false;
        }

        /// <summary>
        /// check one normal table, each fault is one message in the log
        /// </summary>
        /// <param name="pdp">project of the tables</param>
        /// <param name="tdc">tables list holding the table</param>
        /// <param name="tc">table to check</param>
        /// <param name="el">log for the faults</param>
        public static void CheckClassicTable(ProjectDataPackage pdp, TablesDefineClassic tdc, TableClassic tc, EntryLog el)
        {
            // all tables except ADJUST have a name
            if (tc.Tct != TableClassicType.AdjustTable)
            {
                if (string.IsNullOrWhiteSpace(tc.StrName))
                {
                    el.Add(AllTexts.INF_Check_NoName);
                }
                else
                {
                    // only a later table of the same name is told, so each duplicate is one message
                    int index = tdc.TcList.IndexOf(tc);
                    for (int i = 0; i < index; i++)
                    {
                        if (IsNormalTable(tdc.TcList[i]) && tdc.TcList[i].StrName == tc.StrName)
                        {
                            el.Add(AllTexts.INF_Check_SameName + tc.StrName);
                            break;
                        }
                    }
                }
            }

            // the named column and row entries must be in the project
            foreach (string strEntry in new[] { tc.StrColName, tc.StrRowName })
            {
                if (string.IsNullOrEmpty(strEntry) == false && pdp.FindEntry(strEntry) == null)
                {
                    el.Add(tc.StrName + AllTexts.INF_Check_NoEntry + strEntry);
                }
            }
        }
    }
}
