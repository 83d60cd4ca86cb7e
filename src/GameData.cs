/// <summary>
/// Holds one lazily created, shared instance with the level number and the lock and end flags.
/// </summary>
public class GameData
{
	public bool isLock;
	public int cLevel;
	public bool isEnd;

	static GameData instance;

	public static GameData getInstance() {
		if (instance == null) {
			instance = new GameData();
		}
		return instance;
	}
}
