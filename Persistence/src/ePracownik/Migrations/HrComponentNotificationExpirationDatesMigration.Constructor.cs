/*
 * Registers an EF Core migration for AppDbContext under its migration ID, which EF Core uses to
 * find and order it; this part holds only the constructor.
 */
namespace ePracownik.Migrations;

[Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Persistence.Database.AppDbContext))]
[Microsoft.EntityFrameworkCore.Migrations.Migration("20230823122723_HrComponentNotificationExpirationDatesMigration")]
public partial class HrComponentNotificationExpirationDatesMigration : Microsoft.EntityFrameworkCore.Migrations.Migration
{
    /// <summary>
    /// EF Core creates migrations through a public parameterless constructor, so this one must keep
    /// taking no arguments.
    /// </summary>
    public HrComponentNotificationExpirationDatesMigration()
    {
        // Empty
    }
}
