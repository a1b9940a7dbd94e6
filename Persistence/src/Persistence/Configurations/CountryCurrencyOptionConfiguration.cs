/*
 * A unique index on start date plus country allows at most one currency option per country taking
 * effect on any given start date.
 */
using Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Persistence.Configurations;

public class CountryCurrencyOptionConfiguration : IEntityTypeConfiguration<CountryCurrencyOption> {
    public void Configure(EntityTypeBuilder<CountryCurrencyOption> builder) {
        builder
            .HasIndex(i => new { StartDate = i.StartDate, CountryId = i.CountryId })
            .IsUnique();
    }
}
