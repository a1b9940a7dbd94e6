#nullable disable

#pragma warning disable CA1814 // Preferuj tablice wielowymiarowe zamiast tablic tablic

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250217083744_GroupForeignIdToBigIntegerMigration")]
    public partial class GroupForeignIdToBigIntegerMigration : Migration
    {
    }
}
