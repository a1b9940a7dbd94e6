using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20250430135904_VersionOptimisticConcurrencyLoanMigration")]
public partial class VersionOptimisticConcurrencyLoanMigration : Migration
{
}
