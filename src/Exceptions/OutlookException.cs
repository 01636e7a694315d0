/*
 * Base exception for the add-in's Outlook-related errors, taking an optional message.
 */
using System;
using Newtonsoft.Json;

namespace QuaroTro.Exceptions
{
    public class OutlookException : Exception
    {
        public OutlookException() { }
        public OutlookException(string message)
            : base(message)
        {
        }
    }
}
