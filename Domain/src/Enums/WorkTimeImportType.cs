/*
 * Work-time import sources numbered in declaration order, from the first at 0 to the last at 16.
 */
namespace Domain.Enums;

public enum WorkTimeImportType
{
    Wasp,
    UniKd,
    UnicardCsv,
    UnicardSql,
    Protege,
    SmartTime,
    Lorvomex,
    Regitech,
    Paradox,
    Skalmex,
    RcpMaster,
    Graffiti,
    Query,
    RTAMS,
    Impero,
    R2P,
    IntegriumOfferSyncApi,
}
