// Stand-ins for the outside assets the scripts use: DOTween (DG.Tweening, imported only), the ads
// manager (AdMobManager), the unbiased-time asset (UnbiasedTime) and the star effect
// (starFxController). None of them shows anything.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween { }
}

/// <summary>The ads manager: it only records that the banner is hidden.</summary>
public class AdMobManager : MonoBehaviour
{
	public static AdMobManager instance;
	public bool bannerHidden;

	void Awake() { instance = this; }
	public void HideBannerAd() { bannerHidden = true; }
}

public class UnbiasedTime
{
	public static UnbiasedTime Instance { get; } = new UnbiasedTime();
	public DateTime Now() { return DateTime.Now; }
}

public class starFxController : MonoBehaviour
{
	public void Reset() { }
}
