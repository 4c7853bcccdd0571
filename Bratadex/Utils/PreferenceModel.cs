/*
 * Holds a log-rotation term that any code can read but only code in the same assembly can set.
 */
using System;

namespace Bratadex.Utils
{
    public class PreferenceModel
    {
        private ValueType _LogRotateTerm;
        public ValueType LogRotateTerm
        {
            get { return _LogRotateTerm; }
            internal set { _LogRotateTerm = value; }
        }
    }
}
