using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20241122102536_ResourceAdditionalFieldRestrictionsMigration")]
    public partial class ResourceAdditionalFieldRestrictionsMigration : Migration
    {
    }
}
