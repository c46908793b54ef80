/*
 * Holds the fixed messages, banners and format names that the library and the program show to the
 * user. Checks append table and entry names to some of these texts, and tests compare whole
 * strings built from them, so changing a text changes those results.
 */
namespace VeldaTro.Scotland.Library
{
    /// <summary>
    /// the texts shown to the user
    /// </summary>
    public static class AllTexts
    {
        public const string INF_Table_Many = "Tables selected: ";
        public const string INF_List_Varies = "(varies)";
        public const string INF_Log_Nothing = "There are no tables to write.";
        public const string INF_Banner_Completed = "Completed";
        public const string INF_Banner_Screen = "Tables";
        public const string INF_Table_ColFilter = "Column filter";
        public const string INF_Table_RowFilter = "Row filter";
        public const string INF_Log_Save = "Saving tables";
        public const string INF_Banner_Request = "Request";
        public const string INF_Log_Check = "Checking tables";
        public const string INF_Check_Good = "All tables are good.";
        public const string INF_Check_NoName = "A table has no name.";
        /// <summary>
        /// Ends in a space because the duplicated table name is appended directly after it.
        /// </summary>
        public const string INF_Check_SameName = "More than one table is named ";
        /// <summary>
        /// Has spaces on both sides because it sits between two names: "Q2" + this + "Q9" reads "Q2
        /// names an entry not in the project: Q9".
        /// </summary>
        public const string INF_Check_NoEntry = " names an entry not in the project: ";
        public const string INF_Start_NoFile = "Give the project file to open.";
        public const string INF_Format_Count = "Counts";
        public const string INF_Format_ColPercent = "Column %";
        public const string INF_Format_RowPercent = "Row %";
        public const string INF_Format_Mean = "Mean";
        public const string INF_Format_Answers = "Answers";
    }
}
