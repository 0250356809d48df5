/*
 * Two colour modes for the splatter system: List and Continuous.
 */
namespace SplatterSystem
{
	public enum ColorMode 
	{
		List, Continuous
	}
}
