/*
 * Gives the four migration flags a database default of true. EF Core treats false as unset for
 * such properties, so a new row whose flag is left false gets true from the database.
 */
using Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Persistence.Configurations;

public class MigrationHelperConfiguration : IEntityTypeConfiguration<MigrationHelper> {
    public void Configure(EntityTypeBuilder<MigrationHelper> builder) {
        builder.Property(x => x.MigrateReports)
            .HasDefaultValue(true);
        builder.Property(x => x.MigrateDelegationKmAmount)
            .HasDefaultValue(true);
        builder.Property(x => x.MigrateDelegationAdvancePayments)
            .HasDefaultValue(true);
        builder.Property(x => x.MigrateDelegationDietCurrencySource)
            .HasDefaultValue(true);
    }
}
