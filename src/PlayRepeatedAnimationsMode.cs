/// <summary>
/// Three modes; IN_ORDER is value 0, so an unset field holds it.
/// </summary>
public enum PlayRepeatedAnimationsMode
{
	IN_ORDER,
	RANDOM,
	RANDOM_ALWAYS_DIFFERENT_FROM_LAST
}
