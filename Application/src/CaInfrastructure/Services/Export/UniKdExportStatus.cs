namespace Application.CaInfrastructure.Services.Export;

/// <summary>
/// Status użytkownika w kontekście eksportu UniKd.
/// Określa co zrobić z użytkownikiem w aktualnej paczce.
/// </summary>
public enum UniKdExportStatus
{
    /// <summary>Pomiń użytkownika (nieaktywny ponad wczoraj).</summary>
    Skip,
    
    /// <summary>Aktywny - eksportuj bez dataW.</summary>
    Active,
    
    /// <summary>Zatrudnienie zakończone wczoraj - eksportuj z dataW = wczoraj.</summary>
    TerminatedYesterday
}
