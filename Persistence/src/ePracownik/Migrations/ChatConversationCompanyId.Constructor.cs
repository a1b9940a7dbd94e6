/*
 * Gives the ChatConversationCompanyId migration, which its attributes bind to AppDbContext, an
 * explicit empty parameterless constructor.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20201026211956_ChatConversationCompanyId")]
    public partial class ChatConversationCompanyId : Migration
    {
        /// <summary>
        /// The body is empty, so construction does only what the base Migration constructor does.
        /// </summary>
        public ChatConversationCompanyId()
        {
        }
    }
}
