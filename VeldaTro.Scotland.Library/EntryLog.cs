namespace VeldaTro.Scotland.Library
{
    #region using
    using System;
    using System.Collections.Generic;
    #endregion using

    /// <summary>
    /// collects the messages of one job
    /// </summary>
    public class EntryLog
    {
        private readonly List<string> lsMessages = new List<string>();

        /// <param name="strTitle">what the job is</param>
        /// <param name="strName">what the job is done on</param>
        public EntryLog(string strTitle, string strName)
        {
            StrTitle = strTitle;
            StrName = strName;
        }

        public string StrTitle { get; }
        public string StrName { get; }

        /// <summary>
        /// how many messages there are
        /// </summary>
        public int Count => lsMessages.Count;

        /// <summary>
        /// the name then each message on its own line
        /// </summary>
        public string Text => StrName + Environment.NewLine + string.Join(Environment.NewLine, lsMessages);

        public void Add(string strMessage)
        {
            lsMessages.Add(strMessage);
        }
    }
}
