/*
 * Declares a partial Entity Framework Core migration class with a parameterless public
 * constructor.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    public partial class WorkTimeValidatorDestinationMigration : Migration
    {
        /// <summary>
        /// The body is empty, so construction only runs the base Migration constructor.
        /// </summary>
        public WorkTimeValidatorDestinationMigration()
        {
        }
    }
}
