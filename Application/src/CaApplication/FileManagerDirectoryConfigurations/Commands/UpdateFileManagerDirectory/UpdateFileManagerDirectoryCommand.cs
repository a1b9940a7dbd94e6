/*
 * MediatR request carrying a directory's id and new name; it returns no result.
 */
using MediatR;

namespace Application.CaApplication.FileManagerDirectoryConfigurations.Commands.UpdateFileManagerDirectory;

public sealed record UpdateFileManagerDirectoryCommand(int Id, string Name) : IRequest;
