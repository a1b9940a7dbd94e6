namespace Application.Common.Models;

/// <summary>Print language, sent by its number (Print/{id}/{lang}).</summary>
public enum Language
{
}
