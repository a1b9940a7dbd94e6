/*
 * ERP exchange states numbered by declaration order, from Brak at 0 to ForInactivation at 20.
 * Adding new members at the end keeps every earlier number intact.
 */
namespace Domain.Common;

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
    SentToAccept,
    Sent,
    ToDelete,
    Start,
    PartiallyExported,
    BlockedResolved,
    Skipped,
    PaymentRegisterOk,
    GeneratedMasiveImportXlsx,
    dependent_on_parent,
    Unapproved,
    ForInactivation,
}
