using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250901132713_HrComponentUserValueErpEndpointMigration")]
    public partial class HrComponentUserValueErpEndpointMigration : Migration
    {
    }
}
