/*
 * Records a user application's status change, linked by application id, flagging changes that came
 * from email.
 */
using Domain.Enums;

namespace Domain.UserApplications;

public class AcceptanceHistory : AcceptanceHistoryModel
{
    public int ApplicationId { get; set; }
    public UserApplication Application { get; set; }

    public ApplicationStatus Status { get; set; }

    public bool FromEmail { get; set; }
}
