/*
 * Defines named integer codes, zero through six, for an STP's purpose.
 */
namespace VeldaTro.Scotland.Portable.Library
{
    public enum PurposeOfSTP
    {
        /// <summary>
        /// Zero value, so an unassigned field of this type reads as Unknown.
        /// </summary>
        Unknown = 0,

        MakeSTP = 1,

        RunSTP = 2,

        Tables = 3,

        QuickTables = 4,

        CreateReflectFile = 5,

        ExportFromReflect = 6
    }

}
