/// <summary>
/// Three-member enum; NotDefined comes first, so it is the zero default value.
/// </summary>
public enum ButtonTypes
{
	NotDefined,
	Previous,
	Next
}
