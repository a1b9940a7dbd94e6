#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20241112150135_AddToVacationBalanceMigration")]
    public partial class AddToVacationBalanceMigration : Migration
    {
    }
}
