/// <summary>
/// Keeps one enemy count in a static field shared between scripts.
/// </summary>
public class GameConstants
{
	public static int totalEnemies = 2;
	
}
