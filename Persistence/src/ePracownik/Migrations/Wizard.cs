/*
 * Declares a partial Entity Framework Core migration class with an empty public parameterless
 * constructor.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    public partial class Wizard : Migration
    {
        #region Constructor
        public Wizard ()
        {
        }
        #endregion
    }
}
