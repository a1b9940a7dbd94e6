/*
 * Declares an Entity Framework Core migration bound to AppDbContext; EF Core orders migrations by
 * the identifier in the Migration attribute.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20251114175510_AddForExportToApplicationUser")]
    public partial class AddForExportToApplicationUser : Migration
    {
        /// <summary>
        /// The public parameterless constructor lets EF Core create the migration through
        /// reflection.
        /// </summary>
        public AddForExportToApplicationUser()
        {}
    }
}
