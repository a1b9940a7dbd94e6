/*
 * Defines the send-side dead-letter row and maps it to messaging.DeadLetterOutboxMessages.
 * Compared with the inbox version, it also stores the AttemptCount reached.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Persistence.Messaging;

/// <summary>
/// Dead-letter store for outgoing messages.
/// </summary>
public sealed class DeadLetterOutboxMessageEntity
{
    public Guid MessageId { get; set; }
    public Guid CompanyId { get; set; }
    public string Payload { get; set; } = null!;
    public int AttemptCount { get; set; }
    public DateTime CreatedAtUtc { get; set; }
    public DateTime DeadLetteredAtUtc { get; set; }
    public string? LastError { get; set; }
}

internal sealed class DeadLetterOutboxMessageEntityConfiguration
    : IEntityTypeConfiguration<DeadLetterOutboxMessageEntity>
{
    public void Configure(EntityTypeBuilder<DeadLetterOutboxMessageEntity> b)
    {
        b.ToTable("DeadLetterOutboxMessages", "messaging");
        // MessageId is the key, so the same message id cannot appear twice here.
        b.HasKey(x => x.MessageId);
        b.Property(x => x.Payload).IsRequired();
        // AttemptCount is a non-nullable int, so it is stored as 0 when it is never set.
        b.Property(x => x.AttemptCount).IsRequired();
        b.Property(x => x.CreatedAtUtc).IsRequired();
        b.Property(x => x.DeadLetteredAtUtc).IsRequired();
        // LastError is limited to 4000 characters in the schema.
        b.Property(x => x.LastError).HasMaxLength(4000);
        b.HasIndex(x => x.CompanyId);
        // These indexes allow lookups by company or by dead-letter time.
        b.HasIndex(x => x.DeadLetteredAtUtc);
    }
}
