/*
 * Turns CSV text into a grid indexed [column, row] and can log such a grid. SplitCsvGrid splits
 * the text on newlines and parses each line with SplitCsvLine twice: first to find the widest row,
 * then to fill the cells, so shorter rows leave null cells.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System;
using System.Linq;

public class CSVReader : MonoBehaviour
{
	public static void DebugOutputGrid (string[,] grid)
	{
		string textOutput = "";
		for (int y = 0; y < grid.GetUpperBound(1); y++) {
			for (int x = 0; x < grid.GetUpperBound(0); x++) {
				
				textOutput += grid [x, y];
				textOutput += "|";
			}
			textOutput += "\n";
		}
		Debug.Log (textOutput);
	}
	
	public static string[,] SplitCsvGrid (string csvText)
	{
		string[] lines = csvText.Split ("\n" [0]); 
		
		int width = 0;
		
		for (int i = 0; i < lines.Length; i++) {
			string[] row = SplitCsvLine (lines [i]);
			
			width = Mathf.Max (width, row.Length);
		} 
		
		// The extra column and row stay null. DebugOutputGrid's loops stop below GetUpperBound, so
		// they print just the data area.
		string[,] outputGrid = new string[width + 1, lines.Length + 1]; 
		
		for (int y = 0; y < lines.Length; y++) { 
			
			string[] row = SplitCsvLine (lines [y]); 
			
			for (int x = 0; x < row.Length; x++) { 
				
				outputGrid [x, y] = row [x]; 
				
				// Replace "" with " in the output.
				outputGrid [x, y] = outputGrid [x, y].Replace ("\"\"", "\"");
			} 
		}
		
		return outputGrid; 
	}
	
	public static string[] SplitCsvLine (string line)
	{
		// A quoted field comes back without its outer quotes but keeps its doubled quotes, so "a
		// ""b""" yields a ""b"", which SplitCsvGrid then unescapes.
		return (from Match m in Regex.Matches (line,
		                                      @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
		                                      RegexOptions.ExplicitCapture)
		        select m.Groups [1].Value).ToArray ();
	}
}
