/*
 * MediatR request with no parameters, answered with a collection of FileManagerDirectoryBrief
 * items.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using MediatR;

namespace Application.CaApplication.FileManagerDirectoryConfigurations.Queries.GetFileManagerDirectories;

public record GetFileManagerDirectoryQuery : IRequest<ICollection<FileManagerDirectoryBrief>>;
