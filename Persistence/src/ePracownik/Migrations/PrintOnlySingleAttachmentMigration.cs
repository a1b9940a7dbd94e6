/*
 * Registers an EF Core migration for AppDbContext; its timestamped id sets its order and is
 * recorded in the migrations history.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20260210161125_PrintOnlySingleAttachmentMigration")]
public partial class PrintOnlySingleAttachmentMigration : Migration
{
    /// <summary>
    /// EF Core creates migrations by reflection, which needs this public parameterless constructor.
    /// </summary>
    public PrintOnlySingleAttachmentMigration()
    {
    }
}
