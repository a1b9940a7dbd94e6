/*
 * Carries a single flag for a user export, OnlyActive, defaulting to false.
 */
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;
namespace Application.Controllers.Resources;

public record ExportUsersParams(bool OnlyActive = false);
