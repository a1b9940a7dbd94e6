using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20231204142516_AllowNegativeNumbersColumnsMigration")]
    public partial class AllowNegativeNumbersColumnsMigration : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
