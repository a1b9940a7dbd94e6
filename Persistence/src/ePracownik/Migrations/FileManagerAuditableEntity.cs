using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(Persistence.Database.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute("20230207094539_FileManagerAuditableEntity")]
    public partial class FileManagerAuditableEntity : Migration
    {
    }
}
