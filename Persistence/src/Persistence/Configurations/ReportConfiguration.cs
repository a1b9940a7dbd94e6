/*
 * Requires a report's name and category, each capped at 100 characters in the schema, and leaves
 * the description optional with a 500-character cap.
 */
using Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Persistence.Configurations;

public class ReportConfiguration : IEntityTypeConfiguration<Report> {
    public void Configure(EntityTypeBuilder<Report> builder) {
        builder.Property(x => x.Name)
            .HasMaxLength(100)
            .IsRequired();

        builder.Property(x => x.Category)
            .HasMaxLength(100)
            .IsRequired();

        builder.Property(x => x.Description)
            .HasMaxLength(500);
    }
}
