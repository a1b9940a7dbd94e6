/*
 * Gives this Entity Framework Core migration class an explicit public parameterless constructor.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    public partial class ResourcePredefinedShowRestrictionsMigration : Migration
    {
        /// <summary>
        /// The body is empty, so construction runs only the base Migration constructor.
        /// </summary>
        public ResourcePredefinedShowRestrictionsMigration()
        {
        }
    }
}
