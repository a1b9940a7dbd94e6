namespace Application.Common.Constants;

/// <summary>Whether an acceptance row must be signed (passed to the acceptance procedure).</summary>
public enum AcceptanceType
{
    Mandatory,
}
