using Domain.Common;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Persistence.Converters;

/// <summary>
/// Stores a UnixTimestamp as its count of milliseconds.
/// </summary>
public sealed class UnixTimestampConverter() : ValueConverter<UnixTimestamp, long>(v => v, v => v);
