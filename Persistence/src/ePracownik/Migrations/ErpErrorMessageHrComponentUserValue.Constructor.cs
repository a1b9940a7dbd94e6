/*
 * Declares an Entity Framework Core migration for AppDbContext; its attributes bind it to that
 * context and give the identifier that orders it among migrations.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;
using ePracownik.Migrations;

#nullable disable

namespace ePracownik.Migrations {
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250327135148_ErpErrorMessageHrComponentUserValue")]
    public partial class ErpErrorMessageHrComponentUserValue : Migration {
        /// <summary>
        /// An empty public parameterless constructor, which EF Core needs to create the migration
        /// by reflection.
        /// </summary>
        public ErpErrorMessageHrComponentUserValue() {
        }
    }
}
