using Domain.Abstractions;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Persistence.Converters;

/// <summary>
/// Stores a Percentage as its decimal value.
/// </summary>
public sealed class PercentageConverter() : ValueConverter<Percentage, decimal>(v => v, v => v);
