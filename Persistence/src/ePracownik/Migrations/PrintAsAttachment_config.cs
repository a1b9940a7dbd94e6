/*
 * Declares an Entity Framework Core migration class whose only member is an empty public
 * constructor.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations;

/// <inheritdoc />
public partial class PrintAsAttachment_config : Migration {
    public PrintAsAttachment_config() {}

}
