/*
 * Holds three strings, state, code and scope, in a record whose properties are set only at
 * construction or through initializers.
 */
namespace Application.Core.Service.Google;

public record GoogleAuthFlowResponse
{
    public GoogleAuthFlowResponse(string State, string Code, string Scope)
    {
        this.State = State;
        this.Code = Code;
        this.Scope = Scope;
    }

    public string State { get; init; }
    public string Code { get; init; }
    public string Scope { get; init; }

    /// <summary>
    /// Lets callers write var (state, code, scope) = response, with the out parameters in the same
    /// order as the constructor's.
    /// </summary>
    public void Deconstruct(out string State, out string Code, out string Scope)
    {
        State = this.State;
        Code = this.Code;
        Scope = this.Scope;
    }
}
