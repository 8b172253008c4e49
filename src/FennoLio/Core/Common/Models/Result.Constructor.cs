/*
 * Sets a result's value, success flag and error; every new result gets its own empty list of
 * warnings.
 */
using FennoLio.Core.Common.ValueObjects;

namespace FennoLio.Core.Common.Models
{
    public partial class Result<T>
    {
        private Result(T value, bool isSuccess, string error)
        {
            Value = value;
            IsSuccess = isSuccess;
            Error = error;
            Warnings = new List<Warning>();
        }
    }
}
