/*
 * Generation modes: ForAll 0, ForSpecificRole 1.
 */
namespace Domain.Enums;

public enum RcpGenerationMode
{
    ForAll,
    ForSpecificRole
}
