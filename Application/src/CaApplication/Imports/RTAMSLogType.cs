/*
 * Log entry kinds for RTAMS imports, with explicit values from zero to three.
 */
namespace Application.CaApplication.Imports;

internal enum RTAMSLogType
{
    Default = 0,
    Entrance = 1,
    Exit = 2,
    Business = 3,
}
