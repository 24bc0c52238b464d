/// <summary>
/// Languages in the order of the per-language texture arrays.
/// </summary>
public enum Language
{
	En,
	Cn
}
