namespace VeldaTro.Scotland.Library
{
    #region using
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    #endregion using

    /// <summary>
    /// the list of table definitions of one project file
    /// </summary>
    public class TablesDefineClassic
    {
        public TablesDefineClassic(string strFullPath)
        {
            StrFullPath = strFullPath;
        }

        /// <summary>
        /// the file the tables belong to
        /// </summary>
        public string StrFullPath { get; }

        public ObservableCollection<TableClassic> TcList { get; } = new ObservableCollection<TableClassic>();
    }

    /// <summary>
    /// a definition held as its tokens
    /// </summary>
    public class DefineTableClassic
    {
        public List<string> Tokens { get; } = new List<string>();

        /// <summary>
        /// the tokens joined by single spaces
        /// </summary>
        public string ToStringSpaced()
        {
            return string.Join(" ", Tokens);
        }
    }

    /// <summary>
    /// the arithmetic of an adjust table
    /// </summary>
    public class TableArithmeticClassic : DefineTableClassic
    {
    }

    /// <summary>
    /// the formats of a table
    /// </summary>
    public class FormatSettingList : List<string>
    {
        public override string ToString()
        {
            return string.Join(", ", this);
        }
    }
}
