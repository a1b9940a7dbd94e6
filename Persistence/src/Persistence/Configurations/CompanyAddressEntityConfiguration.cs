/*
 * Caps the stored lengths of a company address's text columns: name, street and city at 256
 * characters, and postal code at 16. Changing a limit changes the schema, so it needs a migration.
 */
using Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Persistence.Configurations;

public sealed class CompanyAddressEntityConfiguration : IEntityTypeConfiguration<CompanyAddress> {
    public void Configure(EntityTypeBuilder<CompanyAddress> builder) {
        builder.Property(x => x.Name)
            .HasMaxLength(256);
        builder.Property(x => x.Street)
            .HasMaxLength(256);
        builder.Property(x => x.City)
            .HasMaxLength(256);
        builder.Property(x => x.PostalCode)
            .HasMaxLength(16);
    }
}
