/*
 * Plain enum of six named poisons, numbered from zero.
 */
namespace Gamelogic.Extensions.Examples
{
	public enum Poison
	{
		WaterHemlock,
		DeadlyNightShade,
		WhiteSnakeRoot,
		CastorBean,
		RosaryPea,
		Oleander
	}
}
