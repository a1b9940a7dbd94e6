/*
 * Defines an immutable record carrying a nullable Id, a DateOnly date and an error string,
 * compared by value.
 */
using System;

namespace Application.Controllers.ViewModels;

public record AfterCreateUserApplication(int? Id, DateOnly Date, string Error);
