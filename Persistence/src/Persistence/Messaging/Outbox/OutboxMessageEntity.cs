/*
 * Defines the staged outgoing-message row and maps it to messaging.OutboxMessages. AckedAtUtc
 * stays nullable until confirmation. TryCount and NextAttemptAtUtc are required and carry the
 * retry state.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Persistence.Messaging.Outbox;

/// <summary>
/// Outgoing message staged for publishing. <see cref="AckedAtUtc"/> records
/// broker confirmation; <see cref="TryCount"/> and <see cref="NextAttemptAtUtc"/>
/// track retries.
/// </summary>
public sealed class OutboxMessageEntity
{
    public Guid MessageId { get; set; }
    public Guid CompanyId { get; set; }
    public string Payload { get; set; } = null!;
    public DateTime CreatedAtUtc { get; set; }
    public DateTime? AckedAtUtc { get; set; }
    public int TryCount { get; set; }
    /// <summary>
    /// This field is non-nullable, so every row needs a next-attempt time, including new ones.
    /// </summary>
    public DateTime NextAttemptAtUtc { get; set; }
    public string? LastError { get; set; }
}

internal sealed class OutboxMessageEntityConfiguration : IEntityTypeConfiguration<OutboxMessageEntity>
{
    public void Configure(EntityTypeBuilder<OutboxMessageEntity> b)
    {
        b.ToTable("OutboxMessages", "messaging");
        b.HasKey(x => x.MessageId);
        b.Property(x => x.Payload).IsRequired();
        b.Property(x => x.CreatedAtUtc).IsRequired();
        b.Property(x => x.TryCount).IsRequired();
        b.Property(x => x.NextAttemptAtUtc).IsRequired();
        b.Property(x => x.LastError).HasMaxLength(4000);
        // The composite index leads with AckedAtUtc, so queries filtering on acknowledgement state
        // and then on NextAttemptAtUtc can use it.
        b.HasIndex(x => new { x.AckedAtUtc, x.NextAttemptAtUtc });
        b.HasIndex(x => x.CompanyId);
    }
}
