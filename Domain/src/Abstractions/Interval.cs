namespace Domain.Abstractions;

/// <summary>
/// A closed range from Start to End.
/// </summary>
public readonly record struct Interval<T>(T Start, T End);
