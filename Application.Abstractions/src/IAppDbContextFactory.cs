namespace Application.Abstractions;

/// <summary>
/// Fabryka tworzenia kontekstu bazy danych.
/// </summary>
public interface IAppDbContextFactory
{
    /// <summary>
    /// Tworzy nowy kontekst bazy danych.
    /// Caller odpowiada za dispose instancji (using).
    /// </summary>
    IAppDbContext CreateDbContext();
}
