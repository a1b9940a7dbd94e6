/*
 * Base record for a single Value; the constructor runs the overridable Validate hook, which does
 * nothing by default, before storing it.
 */
namespace Domain.Abstractions;

public abstract record ValueObject<T>
{
    public T Value { get; }

    protected ValueObject(T value)
    {
        Validate(value);
        Value = value;
    }

    protected virtual void Validate(T value)
    {
    }

    public override string ToString() => Value!.ToString();
}
