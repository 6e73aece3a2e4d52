// Store of the player's backend identity.
using UnityEngine;

public class BackendPlayerData
{
	private static BackendPlayerData _instance;

	/// <summary>
	/// Created on the first read of instance; every later read returns that same object.
	/// </summary>
	public static BackendPlayerData instance {
		get {
			if (_instance == null) {
				_instance = new BackendPlayerData ();
			}
			return _instance;
		}
	}

	public string playerID;
	public string playerName;
	public string facebookID;

	public System.Action onFinishDelegate;

	/// <summary>
	/// Fills the three fields from PlayerPrefs, then calls onFinishDelegate if one is set.
	/// </summary>
	public void LoadPlayerDataLocal ()
	{
		playerID = PlayerPrefs.GetString ("BackendPlayerID");
		playerName = PlayerPrefs.GetString ("BackendPlayerName");
		facebookID = PlayerPrefs.GetString ("BackendFacebookID");
		if (onFinishDelegate != null) {
			onFinishDelegate ();
		}
	}

	public void SavePlayerDataLocal ()
	{
		PlayerPrefs.SetString ("BackendPlayerID", playerID);
		PlayerPrefs.SetString ("BackendPlayerName", playerName);
		PlayerPrefs.SetString ("BackendFacebookID", facebookID);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Saves all three fields, not only the ID, so name and facebookID are written again with their
	/// current values.
	/// </summary>
	public void SetPlayerID (string id)
	{
		playerID = id;
		SavePlayerDataLocal ();
	}
}
