/*
 * Holds a decimal kept within 0 to 100 inclusive; implicit conversions to and from decimal and
 * nullable decimal let plain numbers stand in for it.
 */
namespace Domain.Abstractions;

public readonly record struct Percentage
{
    public static readonly Percentage Min = new(0);
    public static readonly Percentage Max = new(100);

    private readonly decimal _value; 
    public decimal Value => _value;

    /// <summary>
    /// The range check runs on the unrounded input, and rounding then uses Math.Round's default
    /// to-even rule, so 12.345 with position 2 becomes 12.34.
    /// </summary>
    public Percentage(decimal percentage, int? roundPosition = null)
    {
        if (percentage < 0 || percentage > 100)
            throw new ArgumentOutOfRangeException(nameof(percentage), "Percentage must be between 0 and 100.");

        if(roundPosition is not null)
            percentage = Math.Round(percentage, roundPosition.Value);
        
        _value = percentage;
    }
    
    public Percentage(decimal percentage)
    {
        if (percentage < 0 || percentage > 100)
            throw new ArgumentOutOfRangeException(nameof(percentage), "Percentage must be between 0 and 100.");
        
        _value = percentage;
    }

    /// <summary>
    /// A one-argument call binds to the constructor without rounding, so converted values keep
    /// every digit and throw when out of range.
    /// </summary>
    public static implicit operator Percentage(decimal percentage) => new(percentage);
    
    public static implicit operator Percentage?(decimal? percentage) => percentage.HasValue ? new Percentage(percentage.Value) : null;
    
    public static implicit operator decimal(Percentage percentage) => percentage.Value;

    public static implicit operator decimal?(Percentage? percentage) => percentage?.Value;
}
