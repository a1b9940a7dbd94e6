#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Persistence.Database.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20240705112723_PeriodApplicationCreatingMigration")]
    public partial class PeriodApplicationCreatingMigration : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
