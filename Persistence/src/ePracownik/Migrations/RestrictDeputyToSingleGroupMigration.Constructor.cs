/*
 * Declares an Entity Framework Core migration, bound by its attributes to AppDbContext under a
 * fixed identifier.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20260521140406_RestrictDeputyToSingleGroupMigration")]
public partial class RestrictDeputyToSingleGroupMigration : Migration
{
	/// <summary>
	/// EF Core tooling creates migrations through this empty parameterless constructor.
	/// </summary>
	public RestrictDeputyToSingleGroupMigration() { }
}
