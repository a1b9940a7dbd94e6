namespace Application.Common.Constants;

/// <summary>Kind of signature an acceptance row asks for (passed to the acceptance procedure).</summary>
public enum SignatureType
{
    GroupAcceptance,
}
