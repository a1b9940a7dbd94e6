/*
 * Requires a currency's name (up to 250 characters) and code (up to 3 characters). Uniqueness
 * covers code and name together, so two rows may share a code if their names differ.
 */
using Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Persistence.Configurations;
public class CurrencyConfiguration : IEntityTypeConfiguration<Currency> {
    public void Configure(EntityTypeBuilder<Currency> builder) {
        builder.Property(x => x.Name)
            .HasMaxLength(250)
            .IsRequired();
        builder.Property(x => x.Code)
            .HasMaxLength(3)
            .IsRequired();
        builder
            .HasIndex(i => new { Code = i.Code, Name = i.Name })
            .IsUnique();
    }
}
