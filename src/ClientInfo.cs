/*
 * Reads ManiacRating and SurvivarRating from PlayerPrefs, seeding both at 100 the first time.
 */
using UnityEngine;

public class ClientInfo
{
	public int ManiacRating { get; private set; }
	public int SurvivarRating { get; private set; }

	public ClientInfo()
	{
		// The ClientInfoInit flag keeps stored ratings from being reset on later runs.
		if (!PlayerPrefs.HasKey("ClientInfoInit"))
		{
			PlayerPrefs.SetInt("ManiacRating", 100);
			PlayerPrefs.SetInt("SurvivarRating", 100);
			PlayerPrefs.SetInt("ClientInfoInit", 1);
		}

		ManiacRating = PlayerPrefs.GetInt("ManiacRating");
		SurvivarRating = PlayerPrefs.GetInt("SurvivarRating");
	}
}
