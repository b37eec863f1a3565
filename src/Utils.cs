/// <summary>
/// Small shared helpers.
/// </summary>
public static class Utils
{
	// Enables the tweener and plays it from its beginning in that direction.
	public static void ResetAndPlay( UITweener tweener, bool forward )
	{
		tweener.Play( forward );
		tweener.ResetToBeginning();
	}
}
