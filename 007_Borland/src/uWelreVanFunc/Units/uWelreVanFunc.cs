namespace uWelreVanFunc.Units
{
	/// <summary>
	/// The uWelreVanFunc unit. Its class constructor is the unit's initialization, which has nothing to do;
	/// the unit's classes run it before they are first used.
	/// </summary>
	public sealed class uWelreVanFunc
	{
	}
}
