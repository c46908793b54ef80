namespace VeldaTro.Scotland.Portable.Example
{
    #region using
    using System;
    using VeldaTro.Scotland.Portable.Library;
    #endregion using

    /// <summary>
    /// a short example of the portable library
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// raised when the input is reset, with whether the focus is reset too
        /// </summary>
        private static event EventHandlerInputResetFocus InputResetFocus;

        public static void Main(string[] args)
        {
            // the handler reads the flag the event is raised with
            InputResetFocus += (sender, ea) => Console.WriteLine("Reset focus: " + ((EventArgsBool)ea).EventBool);
            InputResetFocus(null, new EventArgsBool(true));
            InputResetFocus(null, new EventArgsBool(false));

            // the default purpose, then the one named on the command line
            Console.WriteLine("Default purpose: " + default(PurposeOfSTP));
            if (args.Length > 0)
            {
                if (Enum.TryParse(args[0], out PurposeOfSTP purpose) && Enum.IsDefined(typeof(PurposeOfSTP), purpose))
                {
                    Console.WriteLine("Purpose: " + purpose + " = " + (int)purpose);
                }
                else
                {
                    Console.WriteLine("Unknown purpose: " + args[0]);
                }
            }
        }
    }
}
