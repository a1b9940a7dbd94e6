namespace Presentation;

/// <summary>
/// Body of a failed result: the result's data (its error list) under "data".
/// </summary>
public class ApiResponse<T>(T data)
{
    public T Data { get; } = data;
}
