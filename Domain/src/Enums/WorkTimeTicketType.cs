namespace Domain.Enums;

/// <summary>
/// Explicit values 0 to 5 for ticket kinds.
/// </summary>
public enum WorkTimeTicketType
{
    Entrance = 0,		       // On duty
    Exit = 1,			       // On exit
    BusinessExit = 2,			// Out on duty
    PrivateExit = 3,			// Private exit
    SpecialExit = 4,			// On demand exit
    Break = 5				   // Break
}
