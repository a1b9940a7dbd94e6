/*
 * Names for HR component value endpoints, numbered 0–8 in declaration order.
 */
namespace Domain.Enums;

public enum HRComponentsValuesEndpoints
{
    HRComponentsValuesAPI,
    HRComponentsValues,
    HRComponentUser,
    Values,
    NightHours,
    Normal,
    Simplified,
    PutHRDataMainComponentValue,
    WorkTime,
}
