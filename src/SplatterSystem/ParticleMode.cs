/*
 * Particle modes: circle, square, custom texture or custom material.
 */
namespace SplatterSystem
{
	public enum ParticleMode 
	{
		Circle, Square, CustomTexture, CustomMaterial
	}
}
