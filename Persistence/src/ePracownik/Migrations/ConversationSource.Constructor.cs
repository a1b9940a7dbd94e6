/*
 * Declares an empty public parameterless constructor for the ConversationSource migration.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    public partial class ConversationSource : Migration
    {
        /// <summary>
        /// Only the base Migration constructor runs here.
        /// </summary>
        public ConversationSource()
        {
        }
    }
}
