/*
 * Exposes store identifiers through a static instance set in Awake and builds a store link from
 * the trimmed package name.
 */
using UnityEngine;

public class Settings : MonoBehaviour {

	public static Settings instance;
	public string androidPackageName = string.Empty;
	public string iosAppID = string.Empty;

	void Awake() {
		instance = this;
	}

	public string GetStoreLink()
	{
		return "https://play.google.com/store/apps/details?id=" + androidPackageName.Trim();
	}
}
