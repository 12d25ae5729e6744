/*
 * Read-only state data, covariant so tokens of derived data fit.
 */
namespace Gamelogic.Extensions
{
	public interface IStateToken<out TStateData>
	{
		TStateData State { get; }
	}
}
