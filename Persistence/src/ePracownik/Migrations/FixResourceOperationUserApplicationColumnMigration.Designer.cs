#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ePracownik.Migrations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

/// <inheritdoc />
[DbContext(typeof(AppDbContext))]
[Migration("20250214144951_FixResourceOperationUserApplicationColumnMigration")]
public partial class FixResourceOperationUserApplicationColumnMigration : Migration
{
}
