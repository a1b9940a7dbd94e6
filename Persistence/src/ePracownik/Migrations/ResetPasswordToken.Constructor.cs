/*
 * Gives the ResetPasswordToken EF Core migration an empty public parameterless constructor.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

namespace ePracownik.Migrations;

public partial class ResetPasswordToken : Microsoft.EntityFrameworkCore.Migrations.Migration
{
    /// <summary>
    /// The body is empty, so only the base Migration constructor runs.
    /// </summary>
    public ResetPasswordToken()
    {
    }
}
