/*
 * Requires every country name, limits it to 250 characters, and backs it with a unique index so
 * that no two countries share a name.
 */
using Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Persistence.Configurations;

public class CountryConfiguration : IEntityTypeConfiguration<Country> {
    public void Configure(EntityTypeBuilder<Country> builder) {
        builder.Property(x => x.Name)
            .HasMaxLength(250)
            .IsRequired();

        builder
            .HasIndex(i => i.Name)
            .IsUnique();
    }
}
