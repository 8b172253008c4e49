/*
 * Outcome types that pair a success flag with an optional error message and a list of warnings;
 * the generic form also carries a value.
 */
using FennoLio.Core.Common.ValueObjects;
using System.Collections.Generic;

namespace FennoLio.Core.Common.Models
{
    public partial class Result<T>
    {
        public T Value { get; }
        public bool IsSuccess { get; }
        public string Error { get; }
        public IList<Warning> Warnings { get; set; }

        public static Result<T> Success(T value)
        {
            return new Result<T>(value, true, null);
        }

        /// <summary>
        /// A failure still carries a value, which callers can read alongside Error.
        /// </summary>
        public static Result<T> Failure(T value, string error)
        {
            return new Result<T>(value, false, error);
        }
    }

    public class Result
    {
        public bool IsSuccess { get; }
        public string Error { get; }
        public IList<Warning> Warnings { get; set; } = new List<Warning>();

        /// <summary>
        /// The constructor is private, so instances come only from Success and the Failure
        /// overloads. Each instance starts with its own empty Warnings list.
        /// </summary>
        private Result(bool isSuccess, string error = null)
        {
            IsSuccess = isSuccess;
            Error = error;
        }

        public static Result Success()
        {
            return new Result(true);
        }

        /// <summary>
        /// Leaves Error null.
        /// </summary>
        public static Result Failure()
        {
            return new Result(false);
        }

        public static Result Failure(string error)
        {
            return new Result(false, error);
        }
    }
}
