/*
 * Names the possible outcomes of a logging operation.
 */
using System;
 
namespace Bratadex.Debug.Enum
{
    public enum LogStatus
    {
        Default,
        Success,
        InvalidArgment,
        Exception
    }
}
