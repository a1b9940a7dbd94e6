namespace Domain;

/// <summary>
/// A running number shown together with the year it was given in, e.g. "12/2025".
/// </summary>
public readonly record struct OrdinalNumber(int Ordinal, DateTime Created, OrdinalNumber.FormatType Format)
{
    public enum FormatType
    {
        Year
    }

    public string Value => Format switch
    {
        FormatType.Year => $"{Ordinal}/{Created.Year}",
        _ => Ordinal.ToString()
    };

    public override string ToString() => Value;
}
