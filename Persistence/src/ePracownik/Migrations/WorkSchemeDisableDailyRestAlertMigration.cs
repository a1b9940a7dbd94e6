/*
 * Declares an Entity Framework Core migration bound to AppDbContext; the id in its Migration
 * attribute places it in order among that context's migrations.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250829121619_WorkSchemeDisableDailyRestAlertMigration")]
    public partial class WorkSchemeDisableDailyRestAlertMigration : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Does no work beyond base construction; EF Core creates migration classes through a
        /// public parameterless constructor.
        /// </summary>
        public WorkSchemeDisableDailyRestAlertMigration()
        {
        }
    }
}
