/*
 * Records an email activity for a user application: when it was created, when and to whom it was
 * sent, its body, note and tokens. Both constructors stamp CreatedDate with local time. Clone
 * reuses the record's data for another user, and Old reports whether the record is more than a day
 * old.
 */
namespace Domain;

public class ApplicationEmailActivity
{
    public int Id { get; set; }
    public int ApplicationId { get; set; }
    public UserApplication? Application { get; set; }

    public DateTime CreatedDate { get; set; }
    public DateTime? WasSendDate { get; set; }
    public string? WasSendTo { get; set; }

    public ApplicationEmailActivityType Type { get; set; }
    public string? Body { get; set; }
    public string? Note { get; set; }
    public bool Periodic { get; set; }
    public string UserId { get; set; }
    public ApplicationUser User { get; set; }

    public ICollection<UserApplicationEmailToken> Tokens { get; set; }

    /// <summary>
    /// Starts Tokens as an empty list so it is never null on a new instance, and stamps CreatedDate
    /// with local time.
    /// </summary>
    public ApplicationEmailActivity()
    {
        Tokens = new List<UserApplicationEmailToken>();
        CreatedDate = DateTime.Now;
    }

    /// <summary>
    /// Chains to the parameterless constructor, so Tokens and CreatedDate are set before Type and
    /// UserId.
    /// </summary>
    public ApplicationEmailActivity(
        ApplicationEmailActivityType type,
        string userId
        ) : this()
    {
        Type = type;
        UserId = userId;
    }

    /// <summary>
    /// Keeps Id and shares the same Tokens list reference, but resets CreatedDate to now. Periodic
    /// and User are not copied, so they stay false and null.
    /// </summary>
    public ApplicationEmailActivity Clone(string userId)
    {
        return new ApplicationEmailActivity
        {
            Id = this.Id,
            Application = this.Application,
            Body = this.Body,
            Note = this.Note,
            Tokens = this.Tokens,
            Type = this.Type,
            UserId = userId,
            ApplicationId = this.ApplicationId,
            CreatedDate = DateTime.Now,
            WasSendDate = this.WasSendDate,
            WasSendTo = this.WasSendTo
        };
    }

    public bool Old()
    {
        // Compares against local time, like CreatedDate. A record created 25 hours ago gives
        // TotalDays ≈ 1.04 and returns true; one created exactly 24 hours ago gives 1.0 and
        // returns false.
        if ((DateTime.Now - this.CreatedDate).TotalDays > 1)
        {
            return true;
        }
        return false;
    }

}
