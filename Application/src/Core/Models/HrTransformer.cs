/*
 * Base for transformers that turn a string value, with an order number and the virtual model they
 * belong to.
 */
using Domain;

namespace Application.Core.Models;

public abstract class HrTransformer
{
    public int Order {get;set;}
    public HrComponentVirtualModel VirtualModel {get;init;}
    public int VirtualModelId {get;init;}
    /// <summary>
    /// Each subclass defines how one input string becomes its output string.
    /// </summary>
    public abstract string Transform(string value);
}
