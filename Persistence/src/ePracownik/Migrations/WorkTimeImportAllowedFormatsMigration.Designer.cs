using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230929115126_WorkTimeImportAllowedFormatsMigration")]
    public partial class WorkTimeImportAllowedFormatsMigration : Migration
    {
    }
}
