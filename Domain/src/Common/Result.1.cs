/*
 * Holds a success flag, a value and an error list, with the HTTP status defaulting to
 * InternalServerError. Success and Failure build instances through private constructors, and
 * errors can be appended afterwards. A FailedResult converts implicitly, keeping its errors and
 * status, so a method returning Result<T> can return Result.Failure(...) directly.
 */
using System.Net;

namespace Domain.Common;

public class Result<T>
{
    private readonly List<string> _errors = [];

    public HttpStatusCode HttpStatusCode { get; set; } = HttpStatusCode.InternalServerError;
    /// <summary>
    /// ToList copies the input, so later AddError calls never change the caller's collection.
    /// </summary>
    private Result(bool succeeded, T value, IEnumerable<string> errors)
    {
        Succeeded = succeeded;
        Value = value;
        _errors = errors.ToList();
    }

    private Result(bool succeeded, T value, string error)
    {
        Succeeded = succeeded;
        Value = value;
        _errors = new List<string>(capacity: 1) { error };
    }
    
    /// <summary>
    /// Leaves Value at its default and the error list empty.
    /// </summary>
    internal Result(bool succeeded)
    {
        Succeeded = succeeded;
    }

    public bool Succeeded { get; set; }

    public bool Failed => !Succeeded;

    public int StatusCode => (int)HttpStatusCode;
    public T Value { get; set; }

    public IReadOnlyList<string> Errors => _errors;

    /// <summary>
    /// A null status keeps the current code. Adding errors never changes the flag: Success(5)
    /// followed by AddError("x", NotFound) still reports Succeeded true, now with status 404.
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

    public string? FirstError => _errors.Count > 0 ? _errors[0] : null;

    public static Result<T> Success(T value)
    {
        return new Result<T>(true, value, Array.Empty<string>());
    }

    public static Result<T> Failure(IEnumerable<string> errors, HttpStatusCode? statusCode = null)
    {
        // A failed result's Value is default(T), which is null for reference types.
        var failure = new Result<T>(false, default!, errors);
        if (statusCode != null)
        {
            failure.HttpStatusCode = statusCode.Value;
        }
        return failure;
    }

    public static Result<T> Failure(string error, HttpStatusCode? statusCode = null)
    {
        var failure = new Result<T>(false, default!, error);
        if (statusCode != null)
        {
            failure.HttpStatusCode = statusCode.Value;
        }
        return failure;
    }    

    public static implicit operator Result<T>(FailedResult result)
    {
        return new Result<T>(false, default!, result.Errors) { HttpStatusCode = result.HttpStatusCode };
    }
}
