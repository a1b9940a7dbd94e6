/*
 * Generic immutable pair attaching an integer order to a key; records compare by value.
 */
namespace Application.Core.Models;

public record OrderElement<T>(T Key, int Order);
