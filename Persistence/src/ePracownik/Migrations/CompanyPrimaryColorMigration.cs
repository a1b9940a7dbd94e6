using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20251007095733_CompanyPrimaryColorMigration")]
    public partial class CompanyPrimaryColorMigration : Migration
    {
    }
}
