/*
 * Sealed payload pairing a Guid identifier with an error description text.
 */
using System;
using ePracownik.Messages;

namespace ePracownik.Out.Messages;

public sealed class ReportErrorPayload : IPayload
{
    public Guid Id { get; set; }

    /// <summary>
    /// Starts as an empty string, so it is not null unless null is assigned.
    /// </summary>
    public string ErrorDescription { get; set; } = string.Empty;
}
