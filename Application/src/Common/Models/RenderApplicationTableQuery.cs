/*
 * Asks for table rows of strings for the listed applications.
 */
using MediatR;

namespace Application.Common.Models;

public sealed record RenderApplicationTableQuery(List<int> UserApplicationIds) : IRequest<List<List<string>>>;
