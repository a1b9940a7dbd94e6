/*
 * Registers this migration with EF Core for AppDbContext under the ID in its Migration attribute,
 * and gives it an empty constructor.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20240527134004_RepairSolvinixWorkTimeScheduleValuesMigration")]
    public partial class RepairSolvinixWorkTimeScheduleValuesMigration : Migration
    {
        /// <summary>
        /// Public and parameterless, so EF Core can create the migration by reflection.
        /// </summary>
        public RepairSolvinixWorkTimeScheduleValuesMigration()
        { }
    }
}
