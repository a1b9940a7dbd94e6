using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Persistence.Messaging.Inbox;

/// <summary>
/// One row per broker message received. The status and the timestamps
/// record creation, acknowledgement (AckedAtUtc) and processing
/// (ProcessedAtUtc).
/// </summary>
public sealed class InboxMessageEntity
{
    public Guid MessageId { get; set; }
    public Guid CompanyId { get; set; }
    public string Payload { get; set; } = null!;
    public InboxStatus Status { get; set; }
    public int AttemptCount { get; set; }
    public DateTime CreatedAtUtc { get; set; }
    public DateTime? ProcessedAtUtc { get; set; }
    public string? LastError { get; set; }

    /// <summary>
    /// When the message was acknowledged; null until then.
    /// </summary>
    public DateTime? AckedAtUtc { get; set; }

    /// <summary>
    /// When the message was last seen.
    /// </summary>
    public DateTime LastSeenAtUtc { get; set; }
}

internal sealed class InboxMessageEntityConfiguration : IEntityTypeConfiguration<InboxMessageEntity>
{
    public void Configure(EntityTypeBuilder<InboxMessageEntity> b)
    {
        b.ToTable("InboxMessages", "messaging");
        // MessageId is the key, so a redelivered message must update the existing row; inserting
        // it again fails.
        b.HasKey(x => x.MessageId);
        b.Property(x => x.Payload).IsRequired();
        // Status is an enum, which EF Core stores as its integer value by default.
        b.Property(x => x.Status).IsRequired();
        b.Property(x => x.LastError).HasMaxLength(4000);
        b.Property(x => x.CreatedAtUtc).IsRequired();
        // LastSeenAtUtc is non-nullable, so it needs a value from the first insert.
        b.Property(x => x.LastSeenAtUtc).IsRequired();
        b.HasIndex(x => x.Status);
        // AckedAtUtc leads, so unacknowledged rows (null) can be scanned in LastSeenAtUtc order
        // through this index.
        b.HasIndex(x => new { x.AckedAtUtc, x.LastSeenAtUtc });
        b.HasIndex(x => x.CompanyId);
    }
}
