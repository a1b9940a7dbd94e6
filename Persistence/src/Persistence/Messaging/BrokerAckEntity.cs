/*
 * Defines the row that records a broker-acknowledged message id and maps it to
 * messaging.BrokerAcks.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Persistence.Messaging;

/// <summary>
/// Record of a message id acknowledged by the broker.
/// </summary>
public sealed class BrokerAckEntity
{
    public Guid MessageId { get; set; }
    public DateTime CreatedAtUtc { get; set; }
}

internal sealed class BrokerAckEntityConfiguration : IEntityTypeConfiguration<BrokerAckEntity>
{
    public void Configure(EntityTypeBuilder<BrokerAckEntity> b)
    {
        b.ToTable("BrokerAcks", "messaging");
        // MessageId is the primary key, so inserting a second acknowledgement for the same id
        // violates the key.
        b.HasKey(x => x.MessageId);
        b.Property(x => x.CreatedAtUtc).IsRequired();
    }
}
