/*
 * Declares a partial Entity Framework Core migration class whose public parameterless constructor
 * adds no work of its own.
 */
#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    public partial class
        HrComponentDictionaryValueDescriptionMigration : Migration
    {
        /// <summary>
        /// The base Migration constructor still runs implicitly before this empty body.
        /// </summary>
        public HrComponentDictionaryValueDescriptionMigration()
        {
        }
    }
}
