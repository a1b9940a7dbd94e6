/*
 * Maps the advance payment entity for EF Core. It sets decimal precision for the amount and
 * exchange-office rate, and it defines two one-to-many relationships to user applications.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Domain;

namespace Persistence.Configurations;

public class UserApplicationDelegationAdvancePaymentConfiguration
    : IEntityTypeConfiguration<UserApplicationDelegationAdvancePayment>
{
    public void Configure(EntityTypeBuilder<UserApplicationDelegationAdvancePayment> builder)
    {
        builder.Property(x => x.DelegationAdvancePayment)
            .HasPrecision(18, 4);

        // Each navigation is paired with its own inverse collection, so EF Core treats them as two
        // separate relationships and does not have to infer the pairing.
        builder.HasOne(x => x.UserApplication)
            .WithMany(x => x.DelegationAdvancePayments);        

        builder.HasOne(x => x.AcceptanceUserApplication)
            .WithMany(x => x.DelegationAdvancePaymentAcceptances);

        builder.Property(x => x.CurrencyRateExchangeOffice)
            .HasPrecision(12, 4);
    }
}
