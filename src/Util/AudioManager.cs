/// <summary>Plays the game's sounds; there is no sound device here, so nothing is heard.</summary>
public static class AudioManager
{
	public static void play (string name, bool loop)
	{
	}

	public static void stop (string name)
	{
	}
}
