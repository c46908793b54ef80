namespace VeldaTro.Scotland.Library
{
    #region using
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Serialization;
    #endregion using

    /// <summary>
    /// one named item of a project
    /// </summary>
    public class Entry
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Text { get; set; }

        /// <summary>
        /// true only for entries that hold responses and answers
        /// </summary>
        public virtual bool IsQuestionOrVariable => false;
    }

    /// <summary>
    /// a question or variable, its responses and its answers in the data
    /// </summary>
    public class QueVarEntry : Entry
    {
        public override bool IsQuestionOrVariable => true;

        /// <summary>
        /// the labels of the responses, the code of each is its position from 1
        /// </summary>
        [XmlElement("Response")]
        public List<string> Responses { get; set; } = new List<string>();

        /// <summary>
        /// the answers in the data, one per respondent
        /// </summary>
        [XmlElement("Answer")]
        public List<string> Answers { get; set; } = new List<string>();

        public bool HasResponseFromList => Responses.Count > 0;

        public bool HasAnswerInData => Answers.Any(strAnswer => string.IsNullOrWhiteSpace(strAnswer) == false);

        /// <summary>
        /// answers without a response list that are all numbers
        /// </summary>
        public bool IsAValue => HasResponseFromList == false && HasAnswerInData
            && Answers.Where(strAnswer => string.IsNullOrWhiteSpace(strAnswer) == false)
                .All(strAnswer => double.TryParse(strAnswer, NumberStyles.Float, CultureInfo.InvariantCulture, out _));

        /// <summary>
        /// answers without a response list that are not all numbers
        /// </summary>
        public bool IsText => HasResponseFromList == false && HasAnswerInData && IsAValue == false;
    }

    public class QuestionEntry : QueVarEntry
    {
    }

    public class VariableEntry : QueVarEntry
    {
    }

    /// <summary>
    /// a list of entries
    /// </summary>
    public class EntryCollection : List<Entry>
    {
    }
}
