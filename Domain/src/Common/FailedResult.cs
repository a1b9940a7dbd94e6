/*
 * A Result that is always failed. The optional status code replaces the inherited
 * InternalServerError default only when one is given. The constructors are internal, so code
 * outside this assembly gets an instance through Result.Failure.
 */
using System.Net;

namespace Domain.Common;

public class FailedResult : Result
{
    internal FailedResult(IEnumerable<string> errors, HttpStatusCode? statusCode = null)
        : base(false, errors)
    {
        if (statusCode != null)
        {
            HttpStatusCode = statusCode.Value;
        }
    }
    internal FailedResult(string error, HttpStatusCode? statusCode = null)
        : base(false, error)
    {
        if (statusCode != null)
        {
            HttpStatusCode = statusCode.Value;
        }
    }

}
