/*
 * Wraps one boolean, set by the constructor and changeable later, in an event argument; also
 * declares a handler delegate.
 */
using System;

namespace VeldaTro.Scotland.Portable.Library
{
    public class EventArgsBool : EventArgs
    {

        public bool EventBool { get; set; }

        public EventArgsBool(bool EventBoolNew)
        {

            EventBool = EventBoolNew;

        }

    }


    /// <summary>
    /// Takes plain EventArgs, so handlers must cast to read EventBool.
    /// </summary>
    public delegate void EventHandlerInputResetFocus(object sender, EventArgs e);

}
