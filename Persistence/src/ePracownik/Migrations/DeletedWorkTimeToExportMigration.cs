namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20240315114830_DeletedWorkTimeToExportMigration")]
    public partial class DeletedWorkTimeToExportMigration : Migration
    {
    }
}
