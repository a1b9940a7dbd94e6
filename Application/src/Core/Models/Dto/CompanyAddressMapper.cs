/*
 * Declares Mapperly mappings between company address DTOs and the CompanyAddress domain type. The
 * bodies are generated from these partial signatures.
 */
using Domain;
using Riok.Mapperly.Abstractions;
using System.Diagnostics.CodeAnalysis;

namespace Application.Core.Models.Dto;

[Mapper]
public static partial class CompanyAddressMapper
{
    /// <summary>
    /// A null source maps to null; a non-null source maps to a non-null result.
    /// </summary>
    [return: NotNullIfNotNull(nameof(source))]
    public static partial CompanyAddress? ToDomain(this CompanyAddressDto? source);

    /// <summary>
    /// Copies the DTO's values onto an existing entity instead of creating a new one.
    /// </summary>
    public static partial void ApplyUpdate([MappingTarget] this CompanyAddress target, CompanyAddressDto source);

    [return: NotNullIfNotNull(nameof(source))]
    public static partial CompanyAddressView? ToDto(this CompanyAddress? source);
}
