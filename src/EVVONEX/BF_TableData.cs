/*
 * Row classes for the game's tables, with public fields and no methods. Every row type except
 * Language and RandomItem carries hasValue. Level rows nest arrays, and RandomBox rows nest
 * RandomItem entries.
 */
using UnityEngine;

namespace EVVONEX
{
	/// <summary>
	/// Rows of the tables that BF_Table loads; a missing index gives a new row with hasValue false.
	/// </summary>
	public class tbl_resource
	{
		public bool hasValue;
		public int index;
		public string name;
		public string resource;
	}

	public class Language
	{
		/// <summary>
		/// One entry per language column. BF_App.LoadLanguage gives the index into a row's language
		/// array.
		/// </summary>
		public string str;
	}

	public class tbl_StringCommon
	{
		public bool hasValue;
		public int index;
		// A missing string gives three empty languages, whose str is null.
		public Language[] language = { new Language(), new Language(), new Language() };
	}

	public class tbl_Item
	{
		public bool hasValue;
		public int index;
		public string name;
		public int stringID_Name;
		public string desc;
		public int stringID_Desc;
		public int resourceID;
		public int itemType;
		public int value1;
		public int value2;
		public int value3;
		public int value4;
		public int value5;
		public int nextID;
		public int notify;
		public int priceType;
		public int price;
		public string prefabName;
	}

	public class RandomItem
	{
		public int prob;
		public int itemID;
	}

	public class tbl_RandomBox
	{
		public bool hasValue;
		public int groupID;
		public string name;
		public int itemType;
		/// <summary>
		/// The entries of the box's group, each pairing a prob value with an item ID.
		/// </summary>
		public RandomItem[] RandomItem;
	}

	public class tbl_Shop
	{
		public bool hasValue;
		public int index;
		public string name;
		public int stringID_Name;
		public string desc;
		public int stringID_Desc;
		public int itemID;
		public bool isShow;
		public int actionType;
		public string productID;
	}

	public class tbl_Level
	{
		public bool hasValue;
		public int index;
		public string name;
		public int stringID_Name;
		/// <summary>
		/// Color32 holds each channel as a byte from 0 to 255.
		/// </summary>
		public Color32 bgColor;
		public int numofStage;
		public int[] stage;
		public StageReward[] stageReward;
	}

	public class tbl_GPGS
	{
		public bool hasValue;
		public int index;
		public string gpgsID;
	}

	public class tbl_sudoku_data
	{
		public bool hasValue;
		public int index;
		public string name;
		public int difficulity;
		/// <summary>
		/// P3_PuzzleGM reads solution[x - 1, y - 1], so the first index is the column: the cell at
		/// x=3, y=8 reads [2, 7].
		/// </summary>
		public int[,] puzzle;
		public int[,] solution;
	}
}
