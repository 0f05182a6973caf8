/// <summary>
/// Two tangent modes: Free is 0 and Smooth is 1.
/// </summary>
public enum TangentMode
{
    Free,
    Smooth,
}
