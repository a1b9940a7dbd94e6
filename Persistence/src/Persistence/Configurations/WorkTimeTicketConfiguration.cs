/*
 * Maps the work-time ticket so that the card identifier is a required column limited to 500
 * characters.
 */
using Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Persistence.Configurations;

public class WorkTimeTicketConfiguration : IEntityTypeConfiguration<WorkTimeTicket>
{
    public void Configure(EntityTypeBuilder<WorkTimeTicket> builder)
    {
        builder.Property(x => x.CardId)
            .HasMaxLength(500)
            .IsRequired();
    }
}
