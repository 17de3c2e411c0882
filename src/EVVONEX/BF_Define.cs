using UnityEngine;
using System;

namespace EVVONEX
{
	[Serializable]
	public class BF_Define 
	{
		/// <summary>
		/// Index order is shared with aLanguageName; both arrays must keep the same length and
		/// order.
		/// </summary>
		public static string[] aLanguage = {
			"Korean",
			"English",
			"Spanish",
			"Chinese (Simplified)",
			"Chinese (Traditional)",
			"Japanese",
			"Russian",
			"French (France)",
			"German",
			"Portuguese",
			"Italian",
			"Turkish", 
			"Hindi",
			"Thai",
			"Indonesian",
			"Vietnamese",
		};

		public static string[] aLanguageName = {
			"한국어",
			"English",
			"Español",
			"简体字",
			"繁體字",
			"日本語",
			"русский язык",
			"français",
			"Deutsch",
			"Portugués",
			"italiano",
			"Türkçe", 
			"हिंदी",
			"ภาษาไทย",
			"Bahasa Indonesia",
			"tiếng Việt",
		};

		/// <summary>
		/// Leaderboard and achievement IDs are read by index, so the order is part of their
		/// meaning.
		/// </summary>
		public static string[] aLeaderBoardID = {	
			"leaderBoard1",
			"leaderBoard2",
		};
		public static string[] aAcievementID = {	
			"achievement1",
			"achievement2",
			"achievement3",
			"achievement4",
			"achievement5",
		};

		/// <summary>
		/// Bone names must match the rig's transform names exactly, including spaces.
		/// </summary>
		public static string[] aAccessoriesBoneName = {
			"Bip001 HeadNub",	// 모자
			"Bip001 Neck",		// 목걸이
			"Bip001 Spine1",	// 망토
			"Bip001 L Hand",	// 왼손무기
			"Bip001 R Hand",	// 오른손무기
			"Bip001 L Foot",	// 왼발
			"Bip001 R Foot",	// 오른발
		};

		/// <summary>
		/// Minimum and maximum are both 2, so a multiplayer game always has exactly two players.
		/// </summary>
		public static int MIN_MULTI_PLAYER_COUNT = 2;
		public static int MAX_MULTI_PLAYER_COUNT = 2;

		public static int MAX_TEMA_COUNT = 4;
		public static int MAX_STAGE_COUNT = 16;


		public static readonly string PLAYER_IMAGE_FILE_NAME = "playerImage.png";


		/// <summary>
		/// Setting keys; renaming any of them loses previously stored values.
		/// </summary>
		public static readonly string KEY_SETTING_SOUND = "KEY_SETTING_SOUND";
		public static readonly string KEY_SETTING_SOUND_BGM = "KEY_SETTING_SOUND_BGM";
		public static readonly string KEY_SETTING_SOUND_EFFECT = "KEY_SETTING_SOUND_EFFECT";
		public static readonly string KEY_SETTING_VIBRATION = "KEY_SETTING_VIBRATION";
		public static readonly string KEY_SETTING_PUSH = "KEY_SETTING_PUSH";
		public static readonly string KEY_SETTING_LANGUAGE = "KEY_SETTING_LANGUAGE";
	}

	public class BF_Enums
	{
	}

	public enum Menu { Depth0_home, Depth1_level, Depth2_stage, Depth3_game }

	/// <summary>
	/// tbl_Item's itemType; P3_Shop opens the random box result for 21, 22 and 31.
	/// </summary>
	public enum ItemType { Hint = 1, Level = 2, ADREMOVE = 3, Life = 4, RandomBox = 21, Pakage = 22 }

	/// <summary>
	/// tbl_Item's priceType: 1 is bought with cash, 2 with an ad.
	/// </summary>
	public enum Currency { ByCash = 1, ByAD = 2 }

	/// <summary>
	/// One entry of a random box draw: the rolls from probMin to probMax give itemID.
	/// </summary>
	public struct probTable
	{
		public int probMin;
		public int probMax;
		public int itemID;
	}

	public interface IUserData
	{
	}
}
