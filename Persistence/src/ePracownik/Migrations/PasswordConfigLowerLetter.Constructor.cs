/*
 * Declares an Entity Framework Core migration class for AppDbContext, identified by its Migration
 * attribute, with an empty constructor.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations {
    [DbContext(typeof(AppDbContext))]
    [Migration("20201030142052_PasswordConfigLowerLetter")]
    public partial class PasswordConfigLowerLetter : Migration {
        /// <summary>
        /// Public and parameterless, so EF Core can create the migration; it sets no state.
        /// </summary>
        public PasswordConfigLowerLetter() {

        }
    }
}
