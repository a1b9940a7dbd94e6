/*
 * Supplies the Delegation migration's explicit parameterless constructor.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    public partial class Delegation : Migration
    {
        /// <summary>
        /// Empty body; only the base Migration setup runs.
        /// </summary>
        public Delegation()
        {
        }
    }
}
