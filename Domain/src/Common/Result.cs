/*
 * The non-generic counterpart of Result<T>: a success flag, an error list and an HTTP status that
 * defaults to InternalServerError. Success returns a plain success, and Success<T> forwards to
 * Result<T>.Success. Both Failure overloads return a FailedResult, so the result can convert
 * implicitly to any Result<T>.
 */
using System.Net;

namespace Domain.Common;

public class Result
{
    private readonly List<string> _errors = [];

    public HttpStatusCode HttpStatusCode { get; set; } = HttpStatusCode.InternalServerError;

    protected Result(bool succeeded, IEnumerable<string> errors)
    {
        Succeeded = succeeded;
        _errors = errors.ToList();
    }

    protected Result(bool succeeded, string error)
    {
        Succeeded = succeeded;
        _errors = new List<string>(capacity: 1) { error };
    }

    
    /// <summary>
    /// Leaves the error list as the field initializer's empty list.
    /// </summary>
    internal Result(bool succeeded)
    {
        Succeeded = succeeded;
    }

    public bool Succeeded { get; set; }

    public bool Failed => !Succeeded;

    public int StatusCode => (int)HttpStatusCode;

    public IReadOnlyList<string> Errors => _errors;

    /// <summary>
    /// Adding an error leaves Succeeded unchanged, so a successful result stays successful unless
    /// Succeeded is set.
    /// </summary>
    public void AddError(string error, HttpStatusCode? statusCode = null)
    {
        if (statusCode != null)
        {
            HttpStatusCode = statusCode.Value;
        }
        _errors.Add(error);
    }

    public void AddErrors(IEnumerable<string> errors, HttpStatusCode? statusCode = null)
    {
        if (statusCode != null)
        {
            HttpStatusCode = statusCode.Value;
        }
        _errors.AddRange(errors);
    }
    /// <summary>
    /// Null whenever the list is empty, which includes every result built by Success.
    /// </summary>
    public string? FirstError => _errors.Count > 0 ? _errors[0] : null;

    public static Result Success()
    {
        return new Result(true, Array.Empty<string>());
    }

    public static Result<T> Success<T>(T value)
    {
        return Result<T>.Success(value);
    }

    public static FailedResult Failure(IEnumerable<string> errors, HttpStatusCode? statusCode = null)
    {
        return new FailedResult(errors, statusCode);
    }

    public static FailedResult Failure(string error, HttpStatusCode? statusCode = null)
    {
        return new FailedResult(error, statusCode);
    }
}
