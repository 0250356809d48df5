/*
 * Direction modes for the splatter system: AllDirections, Transform or Vector.
 */
namespace SplatterSystem
{
	public enum DirectionMode 
	{
		AllDirections, Transform, Vector
	}
}
