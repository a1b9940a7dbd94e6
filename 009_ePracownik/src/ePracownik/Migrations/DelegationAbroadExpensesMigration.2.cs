#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20230316095250_DelegationAbroadExpensesMigration")]
    public partial class DelegationAbroadExpensesMigration : Migration
    {
    }
}
