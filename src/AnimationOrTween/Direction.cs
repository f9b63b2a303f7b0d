/*
 * Signed play direction: Reverse is -1, Forward is 1, Toggle is 0.
 */
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
