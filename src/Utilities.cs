using UnityEngine;

public class Utilities
{
	/// <summary>
	/// This game's page in the store, where a player rates it.
	/// </summary>
	public const string RATING_URL = "market://details?id=com.example.runner";

	public static void OpenURL(string url)
	{
		Application.OpenURL(url);
	}

	public static void GotoRating()
	{
		OpenURL(RATING_URL);
	}
}
