using AutoMapper;

namespace Domain.Abstractions;

/// <summary>
/// Represents a type that can be mapped to and from another type using AutoMapper profiles.
/// </summary>
/// <remarks>Implement this interface to enable bidirectional mapping between <typeparamref name="T"/> and the
/// implementing type. This is typically used in scenarios where you want to define how objects of these types are
/// converted to and from each other, such as in object-relational mapping or data transfer operations. Override the
/// Mapping method to customize the mapping configuration if needed.</remarks>
/// <typeparam name="T">The type that this implementing type can be mapped from or to.</typeparam>
public interface IMapFrom<T>
{
    /// <summary>
    /// Configures the mapping between the source and destination types using the provided AutoMapper profile.
    /// </summary>
    /// <param name="profile">The AutoMapper profile that defines the mapping configuration. This is used to establish mappings between
    /// source and destination types.</param>
    public void Mapping(Profile profile)
    {
        // The source is the generic type and the destination is the runtime type of the
        // implementing object, so a subclass maps to itself rather than to the declaring type.
        profile.CreateMap(typeof(T), GetType());
    }
}
