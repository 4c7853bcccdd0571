namespace Bratadex.Utils
{
    /// <summary>
    /// Error codes as an enum; each value is the numeric code BaseError.GetErrorMessage takes.
    /// </summary>
    public enum ErrorType
    {
        SystemError = 9999
    }
}
