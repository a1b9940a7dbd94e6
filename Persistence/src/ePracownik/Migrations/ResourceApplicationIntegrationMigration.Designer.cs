using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20241029133209_ResourceApplicationIntegrationMigration")]
    public partial class ResourceApplicationIntegrationMigration : Migration
    {
    }
}
