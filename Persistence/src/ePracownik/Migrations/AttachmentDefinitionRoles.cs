/*
 * Declares an Entity Framework Core migration class with an empty constructor.
 */
using Microsoft.EntityFrameworkCore.Migrations;
namespace ePracownik.Migrations
{
    public partial class AttachmentDefinitionRoles : Migration
    {
        /// <summary>
        /// Adds no setup beyond the base Migration constructor.
        /// </summary>
        public AttachmentDefinitionRoles()
        {
        }
    }
}
