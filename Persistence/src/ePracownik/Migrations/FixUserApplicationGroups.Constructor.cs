/*
 * Gives this partial Entity Framework Core migration class an explicit, empty public parameterless
 * constructor.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    public partial class FixUserApplicationGroups : Migration
    {
        /// <summary>
        /// The body is empty, so only the implicit base Migration constructor runs.
        /// </summary>
        public FixUserApplicationGroups()
        {
        }
    }
}
