/*
 * Tells EF Core the column limits for the changelog entity's advance payment, note and
 * exchange-office rate. Decimals get fixed precision and scale, and the note gets a length cap.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Domain;

namespace Persistence.Configurations;

public class UserApplicationDelegationAdvancePaymentChangelogConfiguration
    : IEntityTypeConfiguration<UserApplicationDelegationAdvancePaymentChangelog>
{
    public void Configure(EntityTypeBuilder<UserApplicationDelegationAdvancePaymentChangelog> builder)
    {
        // Precision 18 with scale 4 keeps four decimal places and leaves 14 digits before the
        // point.
        builder.Property(x => x.DelegationAdvancePayment)
            .HasPrecision(18, 4);

        builder.Property(x => x.Note)
            .HasMaxLength(250);

        // Precision 12 with scale 4 allows at most 8 integer digits, for example 12345678.1234.
        builder.Property(x => x.CurrencyRateExchangeOffice)
            .HasPrecision(12, 4);
    }
}
