/*
 * Carries a flag that stays false until AsApplicationOperation is called; IsApplicationOperation
 * reports it, and nothing resets it.
 */
namespace Domain.Abstractions;

public record ResourceApplicationOperation : IResourceOperation
{
    private bool _isApplicationOperation = false;
    
    public void AsApplicationOperation() => _isApplicationOperation = true;
    public bool IsApplicationOperation() => _isApplicationOperation;
}
