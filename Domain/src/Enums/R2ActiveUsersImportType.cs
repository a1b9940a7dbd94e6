/*
 * Values are distinct powers of two from 1 to 512. A combination such as AgreementUoP |
 * AgreementUz gives 6, and each bit stays testable.
 */
namespace Domain.Enums;

public enum R2ActiveUsersImportType
{
    WwwActiveAgreement=1,
    AgreementUoP = 2,
    AgreementUz = 4,
    AgreementD =8,
    AgreementUoS = 16,
    AgreementUoPa = 32,
    AgreementW = 64,
    AgreementS = 128,
    Wizard = 256,
    Gratyfikant1Www = 512,
}
