namespace VeldaTro.Scotland.Library
{
    /// <summary>
    /// the kinds of table definition in a tables list
    /// </summary>
    public enum TableClassicType
    {
        Table,
        Preamble,
        Footnote,
        AdjustTable
    }

    /// <summary>
    /// how a filter is applied to the columns or rows of a table, None is the default
    /// </summary>
    public enum TableClassicFilters
    {
        None = 0,
        Row,
        Both
    }

    /// <summary>
    /// whether the tables show a data level
    /// </summary>
    public enum TableUseLevel
    {
        Hide,
        Yes
    }

    /// <summary>
    /// what kind of tables to make from the selected entries
    /// </summary>
    public enum TableContextCreateType
    {
        Cols,
        Rows,
        Grid,
        Mixed
    }
}
