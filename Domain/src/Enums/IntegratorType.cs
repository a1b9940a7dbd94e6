namespace Domain.Enums;

/// <summary>
/// Default is 0; LorvomexR2P selects the other integration.
/// </summary>
public enum IntegratorType
{
    Default,
    LorvomexR2P,
    ExternalErp,
    UseR2Api,
    InsERT,
    Lorvomex,
    SOL,
    BAS,
    Medfile,
    Standard,
    Rejestracja2Przyjazd,
    Otorepetytor,
    Rekrutacyjny,
    Broker,
    Optima,
    Apiexpert,
    Handlowy,
    Erp,
    Enova,
}
