/*
 * Stores the accommodation limit and the allowance as decimals with 12 digits, 4 of them after the
 * point, so the largest value is 99999999.9999. It also allows only one delegation option per
 * country per start date.
 */
using Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Persistence.Configurations;

public class CountryDelegationOptionConfiguration : IEntityTypeConfiguration<CountryDelegationOption> {
    public void Configure(EntityTypeBuilder<CountryDelegationOption> builder) {
        builder.Property(x => x.DelegationAccommodationLimit)
            .HasPrecision(12, 4);

        builder.Property(x => x.DelegationAllowance)
            .HasPrecision(12, 4);

        builder
            .HasIndex(i => new { StartDate = i.StartDate, CountryId = i.CountryId })
            .IsUnique();
    }
}
