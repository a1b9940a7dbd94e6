/*
 * Declares Revert, which returns another command of this same interface.
 */
namespace Domain.Abstractions;

public interface IResourceTransferCommand
{
    IResourceTransferCommand Revert();
}
