/// <summary>
/// Three-member enum; NONE comes first, so it is the zero default value.
/// </summary>
public enum DLG_POSITION
{
    NONE,
    MIDDLE,
    TOP
}
