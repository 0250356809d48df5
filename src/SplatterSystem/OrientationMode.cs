/*
 * Orientation modes for the splatter system: Vertical or Horizontal.
 */
namespace SplatterSystem
{
	public enum OrientationMode 
	{
		Vertical, Horizontal
	}
}
