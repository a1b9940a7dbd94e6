using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250904083758_CalculateLocalDelegationLumpLimitByDateDifferenceMigration")]
    public partial class CalculateLocalDelegationLumpLimitByDateDifferenceMigration : Migration
    {
    }
}
