namespace VeldaTro.Scotland.Library
{
    #region using
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    #endregion using

    /// <summary>
    /// the survey project: its questions and variables and its data levels
    /// </summary>
    public class ProjectDataPackage
    {
        /// <summary>
        /// number of data levels, 1 when the project file does not give it
        /// </summary>
        [XmlAttribute]
        public int Levels { get; set; } = 1;

        [XmlElement("Question", typeof(QuestionEntry))]
        [XmlElement("Variable", typeof(VariableEntry))]
        public EntryCollection Entries { get; set; } = new EntryCollection();

        /// <summary>
        /// find an entry by its name
        /// </summary>
        /// <param name="strName">name of the entry</param>
        /// <returns>the entry or null when the project has none of that name</returns>
        public Entry FindEntry(string strName)
        {
            return Entries.FirstOrDefault(en => en.Name == strName);
        }

        /// <summary>
        /// read a project file
        /// </summary>
        /// <param name="strPath">path of the project file</param>
        public static ProjectDataPackage Load(string strPath)
        {
            using (FileStream fs = File.OpenRead(strPath))
            {
                return (ProjectDataPackage)new XmlSerializer(typeof(ProjectDataPackage)).Deserialize(fs);
            }
        }
    }

    /// <summary>
    /// settings of the program handed to the library calls
    /// </summary>
    public class ProgramSettings
    {
    }
}
