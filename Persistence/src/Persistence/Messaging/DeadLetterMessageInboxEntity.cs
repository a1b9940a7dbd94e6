/*
 * Defines the receive-side dead-letter row and its mapping to messaging.DeadLetterMessages. Each
 * row keeps the payload, creation time, dead-letter time and last error.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Persistence.Messaging;

/// <summary>
/// Dead-letter store for received messages.
/// Mirrors <see cref="DeadLetterOutboxMessageEntity"/> for the receive-side.
/// </summary>
public sealed class DeadLetterMessageInboxEntity
{
    public Guid MessageId { get; set; }
    public Guid CompanyId { get; set; }
    public string Payload { get; set; } = null!;
    public DateTime CreatedAtUtc { get; set; }
    public DateTime DeadLetteredAtUtc { get; set; }
    public string? LastError { get; set; }
}

internal sealed class DeadLetterMessageInboxEntityConfiguration
    : IEntityTypeConfiguration<DeadLetterMessageInboxEntity>
{
    public void Configure(EntityTypeBuilder<DeadLetterMessageInboxEntity> b)
    {
        b.ToTable("DeadLetterMessages", "messaging");
        // Keyed on MessageId, so each message can be dead-lettered at most once in this table.
        b.HasKey(x => x.MessageId);
        b.Property(x => x.Payload).IsRequired();
        // Error text is capped at 4000 characters in the schema, so longer text must be trimmed
        // before saving.
        b.Property(x => x.LastError).HasMaxLength(4000);
        b.Property(x => x.CreatedAtUtc).IsRequired();
        b.Property(x => x.DeadLetteredAtUtc).IsRequired();
        // Separate indexes on CompanyId and DeadLetteredAtUtc support filtering by tenant or by
        // time.
        b.HasIndex(x => x.CompanyId);
        b.HasIndex(x => x.DeadLetteredAtUtc);
    }
}
