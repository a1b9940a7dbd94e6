namespace Domain.Common;

/// <summary>
/// Implicit numbers; inserting a member shifts every later ERP state.
/// </summary>
public enum ErpStatus
{
    Brak,
    OczekiwanieNaWysylke,
    Wyslany,
    BladWyslania,
    PobranyZErp,
    OczekiwanieNaUsuniecie,
    UsunieteZErp,
    Resend,
    Modified,
    // English names used by callers for the states above.
    None = Brak,
    Default = Brak,
    Waiting = OczekiwanieNaWysylke,
    SynchronizationNeeded = OczekiwanieNaWysylke
}
