/*
 * Loads eight tab-separated text tables from Resources/TableData into int-keyed dictionaries and
 * serves their rows by key. Init calls each Init* loader once. Each loader clears its dictionary,
 * reads the lines through GetStringArray, skips the first two lines, parses rows until the first
 * line whose first cell is not an integer, and decrements tableCount. IsTableComplete therefore
 * turns true only after all eight loaders have run. The Get* accessors return the stored row, or a
 * newly constructed row whose hasValue is not set to true when the key is missing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace EVVONEX
{
	public class BF_Table : BF_Singleton<BF_Table>
	{
		/// <summary>
		/// Starts high so IsTableComplete reports false until Init has set the real loader count
		/// and the loaders have brought it down to zero.
		/// </summary>
		int	tableCount = 999;
		Dictionary<int, tbl_resource> m_tblResource = new Dictionary<int, tbl_resource>();
		Dictionary<int, tbl_StringCommon> m_tblStringCommon = new Dictionary<int, tbl_StringCommon>();
		Dictionary<int, tbl_Item> m_tblItem = new Dictionary<int, tbl_Item>();
		Dictionary<int, tbl_RandomBox> m_tblRandomBox = new Dictionary<int, tbl_RandomBox>();
		Dictionary<int, tbl_Shop> m_tblShop = new Dictionary<int, tbl_Shop>();
		Dictionary<int, tbl_Level> m_tblLevel = new Dictionary<int, tbl_Level>();
		Dictionary<int, tbl_GPGS> m_tblGPGS = new Dictionary<int, tbl_GPGS>();
		Dictionary<int, tbl_sudoku_data> m_tblsudokudata = new Dictionary<int, tbl_sudoku_data>();
		
		public void Init()
		{
			// Once every loader has run, later Init calls return without reloading. If a loader
			// threw partway through, the count stays above zero, and the next Init resets it to 8
			// and reloads every table.
			if (IsTableComplete())
				return;
				
			string szBasePath = "TableData/";
			// Equals the number of loader calls below; each call subtracts one, so the count
			// reaches 0 after the last table loads.
			tableCount = 8;

			// The "?" plus timestamp suffix is cut off again in GetStringArray.
			// "TableData/tbl_Resource.txt?..." is split at its first '.', which leaves
			// "TableData/tbl_Resource" as the Resources path.
			InitTblResource(szBasePath+"tbl_Resource.txt?"+System.DateTime.Now);
			InitTblStringCommon(szBasePath+"tbl_StringCommon.txt?"+System.DateTime.Now);
			InitTblItem(szBasePath+"tbl_Item.txt?"+System.DateTime.Now);
			InitTblRandomBox(szBasePath+"tbl_RandomBox.txt?"+System.DateTime.Now);
			InitTblShop(szBasePath+"tbl_Shop.txt?"+System.DateTime.Now);
			InitTblLevel(szBasePath+"tbl_Level.txt?"+System.DateTime.Now);
			InitTblGPGS(szBasePath+"tbl_GPGS.txt?"+System.DateTime.Now);
			InitTblSudokuData(szBasePath+"tbl_sudoku_data.txt?"+System.DateTime.Now);
		}
		
		public bool IsTableComplete()
		{
			// Uses <= rather than == because calling a loader directly after Init drives the count
			// below zero, and the tables are still complete.
			return tableCount <= 0;
		}
		
		//------------------------------------------------------------
		public void InitTblResource(string szPath)
		{
			m_tblResource.Clear();
			
			int index = 0;
			string[] strLines = GetStringArray(szPath);
	
			// Starts at 2 because the first two lines of every table file are header lines and are
			// not parsed as data.
			for( int loop = 2 ; loop < strLines.Length; loop++)
			{
				string[] strTemps = strLines[loop].Split( '\t' );
				
				// Lines with an empty first cell are skipped, including the empty string left
				// after a file's final '\n'.
				if(strTemps.Length > 0 && strTemps[0].Length > 0)
				{
					// Only the last cell can carry the '\r' of a CRLF line ending, because lines
					// are split on '\n' alone.
					strTemps[strTemps.Length-1] = strTemps[strTemps.Length-1].Replace("\r", string.Empty);
					
					// The first row whose key does not parse ends the table, so any numeric rows
					// after it are ignored.
					if( int.TryParse(strTemps[0], out index) == false) break;

					tbl_resource item = new tbl_resource();
					item.hasValue = true;
					int i = 0;
					// Columns are read in fixed order, so the file's column order must match. A
					// row with too few cells throws IndexOutOfRangeException.
					item.index = int.Parse(strTemps[i++]);
					item.name = strTemps[i++];
					item.resource = strTemps[i++];

					// The indexer assignment lets a duplicate key overwrite the earlier row
					// instead of throwing.
					m_tblResource[item.index] = item;
				}
			}
			tableCount--;
		}
		public tbl_resource GetTblResource(int index)
		{
			if( m_tblResource.ContainsKey(index) )
				return m_tblResource[index];
			// A missing key does not throw. Callers receive an unparsed row and can check hasValue
			// to tell it apart.
			return new tbl_resource();		
		}
		
		//------------------------------------------------------------
		private string[] GetStringArray( string szPath )
		{
			string[] Temps =szPath.Split('.');
			// Resources.Load resolves the path relative to a Resources folder without its
			// extension. A missing asset makes data null, so the next line throws
			// NullReferenceException.
			TextAsset data = Resources.Load(Temps[0]) as TextAsset;
			return data.text.Split(new char[]{'\n'});
		}

		//------------------------------------------------------------
		public void InitTblStringCommon(string szPath)
		{
			m_tblStringCommon.Clear();
			
			int index = 0;

			string[] strLines = GetStringArray(szPath);
	
			for( int loop = 2 ; loop < strLines.Length; loop++)
			{
				string[] strTemps = strLines[loop].Split( '\t' );
				
				if(strTemps.Length > 0 && strTemps[0].Length > 0)
				{
					strTemps[strTemps.Length-1] = strTemps[strTemps.Length-1].Replace("\r", string.Empty);
					
					if( int.TryParse(strTemps[0], out index) == false) break;

					tbl_StringCommon item = new tbl_StringCommon();
					item.hasValue = true;
					int i = 0;
					item.index = int.Parse(strTemps[i++]);
					// Each row holds exactly three string columns after the index, stored in order
					// in language[0..2].
					item.language = new Language[3];
					for(int j = 0; j < 3; j++)
					{
						item.language[j] = new Language();
						// A literal backslash-n written in the file becomes a real line break in
						// the stored string.
						item.language[j].str = strTemps[i++].Replace("\\n", "\n");
					}

					m_tblStringCommon[item.index] = item;
				}
			}
			tableCount--;
		}
		public tbl_StringCommon GetTblStringCommon(int index)
		{
			if( m_tblStringCommon.ContainsKey(index) )
				return m_tblStringCommon[index];
			return new tbl_StringCommon();		
		}
		
	//------------------------------------------------------------
		public void InitTblItem(string szPath)
		{
			m_tblItem.Clear();
			
			int index = 0;
			string[] strLines = GetStringArray(szPath);
	
			for( int loop = 2 ; loop < strLines.Length; loop++)
			{
				string[] strTemps = strLines[loop].Split( '\t' );
				
				if(strTemps.Length > 0 && strTemps[0].Length > 0)
				{
					strTemps[strTemps.Length-1] = strTemps[strTemps.Length-1].Replace("\r", string.Empty);
					
					if( int.TryParse(strTemps[0], out index) == false) break;

					tbl_Item item = new tbl_Item();
					item.hasValue = true;
					int i = 0;
					item.index = int.Parse(strTemps[i++]);
					item.name = strTemps[i++];
					item.stringID_Name = int.Parse(strTemps[i++]);
					item.desc = strTemps[i++];
					item.stringID_Desc = int.Parse(strTemps[i++]);
					item.resourceID = int.Parse(strTemps[i++]);
					// The itemType value is compared with the ItemType enum values, such as Level
					// = 2 and RandomBox = 21.
					item.itemType = int.Parse(strTemps[i++]);
					item.value1 = int.Parse(strTemps[i++]);
					item.value2 = int.Parse(strTemps[i++]);
					item.value3 = int.Parse(strTemps[i++]);
					item.value4 = int.Parse(strTemps[i++]);
					item.value5 = int.Parse(strTemps[i++]);
					item.nextID = int.Parse(strTemps[i++]);
					item.notify = int.Parse(strTemps[i++]);
					item.priceType = int.Parse(strTemps[i++]);
					item.price = int.Parse(strTemps[i++]);
					// An item row needs exactly 17 cells, from index through prefabName.
					item.prefabName = strTemps[i++];

					m_tblItem[item.index] = item;
				}
			}
			tableCount--;
		}
		public tbl_Item GetTblItem(int index)
		{
			if( m_tblItem.ContainsKey(index) )
				return m_tblItem[index];
			return new tbl_Item();		
		}

		//------------------------------------------------------------
		public void InitTblShop(string szPath)
		{
			m_tblShop.Clear();
			
			int index = 0;
			string[] strLines = GetStringArray(szPath);
	
			for( int loop = 2 ; loop < strLines.Length; loop++)
			{
				string[] strTemps = strLines[loop].Split( '\t' );
				
				if(strTemps.Length > 0 && strTemps[0].Length > 0)
				{
					strTemps[strTemps.Length-1] = strTemps[strTemps.Length-1].Replace("\r", string.Empty);
					
					if( int.TryParse(strTemps[0], out index) == false) break;

					tbl_Shop item = new tbl_Shop();
					item.hasValue = true;
					int i = 0;
					item.index = int.Parse(strTemps[i++]);
					item.name = strTemps[i++];
					item.stringID_Name = int.Parse(strTemps[i++]);
					item.desc = strTemps[i++];
					item.stringID_Desc = int.Parse(strTemps[i++]);
					item.itemID = int.Parse(strTemps[i++]);
					// bool.Parse accepts "True" or "False" in any letter case; any other text
					// throws FormatException.
					item.isShow = bool.Parse(strTemps[i++]);
					item.actionType = int.Parse(strTemps[i++]);
					item.productID = strTemps[i++];
					
					m_tblShop[item.index] = item;
				}
			}
			tableCount--;
		}
		public tbl_Shop GetTblShop(int index)
		{
			if( m_tblShop.ContainsKey(index) )
				return m_tblShop[index];
			return new tbl_Shop();		
		}

		//------------------------------------------------------------
		public void InitTblRandomBox(string szPath)
		{
			m_tblRandomBox.Clear();
			
			int index = 0;
			string[] strLines = GetStringArray(szPath);
	
			for( int loop = 2 ; loop < strLines.Length; loop++)
			{
				string[] strTemps = strLines[loop].Split( '\t' );
				
				if(strTemps.Length > 0 && strTemps[0].Length > 0)
				{
					strTemps[strTemps.Length-1] = strTemps[strTemps.Length-1].Replace("\r", string.Empty);
					
					if( int.TryParse(strTemps[0], out index) == false) break;

					tbl_RandomBox item = new tbl_RandomBox();
					item.hasValue = true;
					int i = 0;
					// This table is keyed by groupID, not by an index column.
					item.groupID = int.Parse(strTemps[i++]);
					item.name = strTemps[i++];
					item.itemType = int.Parse(strTemps[i++]);
					// This count sets how many (prob, itemID) pairs follow. For example, 3 means
					// six more cells after this one.
					int numofItems = int.Parse(strTemps[i++]);
					item.RandomItem = new RandomItem[numofItems];
					for(int j = 0; j < numofItems; j++)
					{
						item.RandomItem[j] = new RandomItem();
						item.RandomItem[j].prob = int.Parse(strTemps[i++]);
						item.RandomItem[j].itemID = int.Parse(strTemps[i++]);
					}

					// Rows with the same groupID replace one another, so each group must be a
					// single row.
					m_tblRandomBox[item.groupID] = item;
				}
			}
			tableCount--;
		}
		public tbl_RandomBox GetTblRandomBox(int index)
		{
			if( m_tblRandomBox.ContainsKey(index) )
				return m_tblRandomBox[index];
			return new tbl_RandomBox();		
		}

		//------------------------------------------------------------
		public void InitTblSudokuData(string szPath)
		{
			m_tblsudokudata.Clear();
			
			int index = 0;
			string[] strLines = GetStringArray(szPath);
	
			for( int loop = 2 ; loop < strLines.Length; loop++)
			{
				string[] strTemps = strLines[loop].Split( '\t' );
				
				if(strTemps.Length > 0 && strTemps[0].Length > 0)
				{
					strTemps[strTemps.Length-1] = strTemps[strTemps.Length-1].Replace("\r", string.Empty);
					
					if( int.TryParse(strTemps[0], out index) == false) break;

					tbl_sudoku_data item = new tbl_sudoku_data();
					item.hasValue = true;
					int i = 0;
					item.index = int.Parse(strTemps[i++]);
					item.name = strTemps[i++];
					item.difficulity = int.Parse(strTemps[i++]);
					// puzzle
					string strTemp = strTemps[i++];
					int[,] puzzle = new int[9,9];
					int numofCount = 0;
					for(int y = 0; y < 9; y++)
					{					
						for(int x = 0; x < 9; x++)
						{
							// The character at position y*9+x is stored at [x,y], so the first
							// array index is the column. For example, character 10 goes to [1,1]
							// and character 17 to [8,1]. A non-digit character throws
							// FormatException.
							puzzle[x,y] = int.Parse(strTemp.Substring(numofCount, 1));
							numofCount++;
						}
					}
					item.puzzle = puzzle;
					
					// solution
					strTemp = strTemps[i++];
					int[,] solution = new int[9,9];
					numofCount = 0;
					for(int y = 0; y < 9; y++)
					{					
						for(int x = 0; x < 9; x++)
						{
							solution[x,y] = int.Parse(strTemp.Substring(numofCount, 1));
							numofCount++;
						}
					}
					item.solution = solution;
					
					m_tblsudokudata[item.index] = item;
				}
			}
			tableCount--;
		}
		public tbl_sudoku_data GetTblSudoku(int index)
		{
			if( m_tblsudokudata.ContainsKey(index) )
				return m_tblsudokudata[index];
			return new tbl_sudoku_data();		
		}



		//------------------------------------------------------------
		public void InitTblGPGS(string szPath)
		{
			m_tblGPGS.Clear();

			int index = 0;
			string[] strLines = GetStringArray(szPath);
	
			for( int loop = 2 ; loop < strLines.Length; loop++)
			{
				string[] strTemps = strLines[loop].Split( '\t' );
				
				if(strTemps.Length > 0 && strTemps[0].Length > 0)
				{
					strTemps[strTemps.Length-1] = strTemps[strTemps.Length-1].Replace("\r", string.Empty);
					
					if( int.TryParse(strTemps[0], out index) == false) break;

					tbl_GPGS item = new tbl_GPGS();
					int i = 0;
					item.hasValue = true;
					item.index = int.Parse(strTemps[i++]);
					item.gpgsID = strTemps[i++];

					m_tblGPGS[item.index] = item;
				}
			}
			tableCount--;
		}
		public tbl_GPGS GetTblGPGS(int index)
		{
			if( m_tblGPGS.ContainsKey(index) )
				return m_tblGPGS[index];
			return new tbl_GPGS();		
		}

		//------------------------------------------------------------
		public void InitTblLevel(string szPath)
		{
			m_tblLevel.Clear();
			
			int index = 0;
			string[] strLines = GetStringArray(szPath);
	
			for( int loop = 2 ; loop < strLines.Length; loop++)
			{
				string[] strTemps = strLines[loop].Split( '\t' );
				
				if(strTemps.Length > 0 && strTemps[0].Length > 0)
				{
					strTemps[strTemps.Length-1] = strTemps[strTemps.Length-1].Replace("\r", string.Empty);
					
					if( int.TryParse(strTemps[0], out index) == false) break;

					tbl_Level item = new tbl_Level();
					item.hasValue = true;
					int i = 0;
					item.index = int.Parse(strTemps[i++]);
					item.name = strTemps[i++];
					item.stringID_Name = int.Parse(strTemps[i++]);
					// Three cells give red, green and blue; alpha is always 255. A value above 255
					// makes byte.Parse throw OverflowException.
					item.bgColor = new Color32(byte.Parse(strTemps[i++]), byte.Parse(strTemps[i++]), byte.Parse(strTemps[i++]), 255);
					item.numofStage = int.Parse(strTemps[i++]);

					// The numofStage cell decides how many stage ID cells follow, so the row
					// length varies from level to level.
					item.stage = new int[item.numofStage];
					for(int j = 0; j < item.numofStage; j++)
					{
						item.stage[j] = int.Parse(strTemps[i++]);
					}

					// Exactly five (stg, ID1) reward pairs always follow the stages. A level with
					// 4 stages therefore needs 7 + 4 + 10 = 21 cells.
					item.stageReward = new StageReward[5];
					for(int j = 0; j < 5; j++)
					{
						item.stageReward[j] = new StageReward();
						item.stageReward[j].stg = int.Parse(strTemps[i++]);
						item.stageReward[j].ID1 = int.Parse(strTemps[i++]);
					}

					m_tblLevel[item.index] = item;
				}
			}
			tableCount--;
		}
		public tbl_Level GetTblLevel(int index)
		{
			if( m_tblLevel.ContainsKey(index) )
				return m_tblLevel[index];
			return new tbl_Level();		
		}

	}
}
