using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

// ReSharper disable InconsistentNaming

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230223181346_MigrationMigrateDelegationDietCurrencySource")]
    public partial class MigrationMigrateDelegationDietCurrencySource : Migration
    {
    }
}
