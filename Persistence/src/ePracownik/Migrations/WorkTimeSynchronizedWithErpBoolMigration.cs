using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Persistence.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250703113845_WorkTimeSynchronizedWithErpBoolMigration")]
    public partial class WorkTimeSynchronizedWithErpBoolMigration : Migration
    {
    }
}
