using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20260615092936_ExportSchedulesBeforeImportMigration")]
    public partial class ExportSchedulesBeforeImportMigration : Migration
    {
    }
}
