/*
 * Declares a MediatR command with no response value that carries one cache key string.
 */
using MediatR;

namespace Application.CaApplication.Common.Caching;

public sealed record ClearCacheByKeyCommand(string Key) : IRequest;
