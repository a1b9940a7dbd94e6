/*
 * Declares an Entity Framework Core migration tied to AppDbContext by its DbContext attribute, and
 * its Migration attribute's identifier, led by a timestamp, sets its order among that context's
 * migrations.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20260108140917_OvertimeConfigurationAlwaysAsOwnerCollectMigration")]
    public partial class OvertimeConfigurationAlwaysAsOwnerCollectMigration : Migration
    {
        /// <summary>
        /// EF Core creates migration classes through a public parameterless constructor, so this
        /// one must stay public and take no arguments.
        /// </summary>
        public OvertimeConfigurationAlwaysAsOwnerCollectMigration()
        {
        }
    }
}
