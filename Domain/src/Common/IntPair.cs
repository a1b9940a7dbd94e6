/*
 * Value-equality record bundling two integers, compared by both values together.
 */
namespace Domain.Common;

public record IntPair(int First, int Second);
