/*
 * Integration modules with explicit values from None at 0 to the last member at 19. Numbering does
 * not depend on declaration order.
 */
namespace Domain.Enums;

public enum RcpModule
{
    None = 0,
    Wasp = 1,
    UniKd = 2,
    Roger = 3,
    Protege = 4,
    UniKdCsv = 5,
    Lorvomex = 6,
    Regitech = 7,
    UniKdSQL=8,
    UniKd2=9,
    Skalmex=10,
    RcpMaster=11,
    Query=12,
    Impero=13,
    R2P=14,
    Rcp_1 = 15,
    Rcp_2 = 16,
    Rcp_3 = 17,
    Rcp6262 = 18,
    RTAMS = 19,
}
