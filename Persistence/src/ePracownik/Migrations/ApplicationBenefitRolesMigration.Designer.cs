using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations;

[DbContext(typeof(Persistence.Database.AppDbContext))]
[Migration("20250425114443_ApplicationBenefitRolesMigration")]
public partial class ApplicationBenefitRolesMigration : Migration
{
}
