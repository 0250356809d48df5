/*
 * Settings modes for the splatter system: Bitmap or Mesh.
 */
namespace SplatterSystem
{
	public enum SettingsMode 
	{
		Bitmap, Mesh
	}
}
