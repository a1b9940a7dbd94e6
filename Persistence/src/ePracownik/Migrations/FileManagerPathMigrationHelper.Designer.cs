using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::Persistence.Database.AppDbContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.Migration("20240404122332_FileManagerPathMigrationHelper")]
    public partial class FileManagerPathMigrationHelper : Migration
    {
    }
}
