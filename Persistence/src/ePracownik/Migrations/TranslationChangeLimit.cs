/*
 * Declares an Entity Framework Core migration whose parameterless constructor does nothing.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations {
    public partial class TranslationChangeLimit : Migration {
        public TranslationChangeLimit() {

        }
    }
}
