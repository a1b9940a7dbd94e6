/*
 * Declares an Entity Framework Core migration bound to AppDbContext, whose Migration attribute
 * identifier sets its place in the order migrations are applied.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20250131095419_ApplicationHrValuesToUpperCaseMigration")]
public partial class ApplicationHrValuesToUpperCaseMigration : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        
    }
}
