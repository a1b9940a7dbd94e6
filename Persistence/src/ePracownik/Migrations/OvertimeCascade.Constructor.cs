/*
 * Gives a partial Entity Framework Core migration class a public parameterless constructor.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations;

public partial class OvertimeCascade : Migration {
    /// <summary>
    /// The body is empty, so it only calls the parameterless Migration base constructor.
    /// </summary>
    public OvertimeCascade() { }
}
