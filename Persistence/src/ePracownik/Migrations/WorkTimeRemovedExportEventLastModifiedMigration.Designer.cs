using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20240719142432_WorkTimeRemovedExportEventLastModifiedMigration")]
    public partial class WorkTimeRemovedExportEventLastModifiedMigration : Migration
    {
    }
}
