/*
 * Base class that gives derived classes a protected error flag and message, starting as false and
 * empty, for recording a failure instead of throwing.
 */
using System;

namespace NCommonLibrary
{
    public abstract class NCommonBase
    {
        private bool _error = false;
        private string _msg = String.Empty;

        protected bool Error { get { return _error; } set { _error = value; } }
        protected string Message { get { return _msg; } set { _msg = value; } }
    }
}
