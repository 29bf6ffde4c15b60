/*
 * Exercises three helper libraries without starting a flight: the texture drawing extensions, the
 * CSV reader and the language popup. The drawing tests paint small textures and read pixels back
 * with y counted from the top. Marked counts every touched pixel, which pins down the exact
 * footprint of each call. The CSV and language tests compare returned arrays, logged output and
 * saved preferences.
 */
using MimeVio.BitmapDrawing;
using UnityEngine;
using Xunit;

public class LibraryTests
{
	/// <summary>The pixel at x and at y counted from the top edge.</summary>
	static Color At(Texture2D t, int x, int y) { return t.GetPixel(x, t.height - y); }

	/// <summary>
	/// Counts the pixels that are not Color.clear, so after drawing calls on a new texture the
	/// count is exactly what those calls marked.
	/// </summary>
	static int Marked(Texture2D t) { return System.Array.FindAll(t.GetPixels(), c => c != Color.clear).Length; }

	[Fact]
	public void The_README_drawing_marks_its_line_rectangle_circle_and_fill()
	{
		Play.Start();
		Texture2D canvas = new Texture2D(40, 30);
		canvas.DrawLine(4, 3, 36, 3, Color.red);
		canvas.DrawRectangle(new Rect(6, 8, 14, 10), Color.green);
		canvas.DrawFilledCircle(30, 18, 5, Color.blue);
		canvas.FloodFill(12, 13, Color.yellow);
		canvas.Apply();

		// In the 30-high canvas, At(canvas, 4, 3) reads stored row 27. The fill started at (12,
		// 13) colours it, while (12, 21) below the rectangle stays clear. The circle of radius 5
		// reaches row 24 but not row 25.
		Assert.Equal(Color.red, At(canvas, 4, 3));
		Assert.Equal(Color.red, At(canvas, 35, 3));
		Assert.Equal(Color.clear, At(canvas, 20, 6));
		Assert.Equal(Color.green, At(canvas, 6, 8));
		Assert.Equal(Color.green, At(canvas, 20, 10));
		Assert.Equal(Color.yellow, At(canvas, 12, 13));
		Assert.Equal(Color.clear, At(canvas, 12, 21));
		Assert.Equal(Color.blue, At(canvas, 30, 18));
		Assert.Equal(Color.blue, At(canvas, 30, 24));
		Assert.Equal(Color.clear, At(canvas, 30, 25));
	}

	[Fact]
	public void Each_drawing_call_marks_its_pixels_from_the_top_and_skips_points_on_the_edge()
	{
		Play.Start();
		Texture2D t = new Texture2D(20, 16);
		t.DrawPixel(0, 5, Color.red);
		t.DrawPixel(5, 0, Color.red);
		t.DrawPixel(20, 5, Color.red);
		t.DrawPixel(5, 16, 20, 16, Color.red);
		t.FloodFill(5, 0, Color.red);
		// Points at x = 0, y = 0, x = width or y = height mark nothing, and neither does a flood
		// fill started on the top edge. One inner DrawPixel marks five pixels, including (0, 3).
		Assert.Equal(0, Marked(t));
		t.DrawPixel(1, 2, Color.red);
		Assert.Equal(5, Marked(t));
		Assert.Equal(Color.red, At(t, 0, 3));

		t = new Texture2D(20, 16);
		// The four-argument DrawPixel also marks five pixels, and a filled 4 by 3 rectangle marks
		// 12.
		t.DrawPixel(8, 4, 20, 16, Color.white);
		Assert.Equal(5, Marked(t));
		Assert.Equal(Color.white, At(t, 9, 5));
		t = new Texture2D(20, 16);
		t.DrawFilledRectangle(new Rect(14, 2, 4, 3), Color.blue);
		Assert.Equal(12, Marked(t));
		Assert.Equal(Color.blue, At(t, 14, 3));
		Assert.Equal(Color.blue, At(t, 17, 5));
		t = new Texture2D(20, 16);
		t.DrawLine(new Vector3(17, 8, 5), new Vector3(17, 14, 0), Color.red);
		t.DrawLine(new Vector2(2, 14), new Vector2(8, 11), Color.yellow);
		// The Vector3 line marks its start (17, 8) while (17, 14) stays clear. The Vector2 line
		// marks (2, 14) and (7, 11).
		Assert.Equal(Color.red, At(t, 17, 8));
		Assert.Equal(Color.clear, At(t, 17, 14));
		Assert.Equal(Color.yellow, At(t, 2, 14));
		Assert.Equal(Color.yellow, At(t, 7, 11));
		t = new Texture2D(20, 16);
		t.DrawCircle(10, 9, 4, Color.green);
		// The outline of radius 4 around (10, 9) marks (14, 9) and (10, 5) and leaves the centre
		// clear.
		Assert.Equal(Color.green, At(t, 14, 9));
		Assert.Equal(Color.green, At(t, 10, 5));
		Assert.Equal(Color.clear, At(t, 10, 9));
	}

	[Fact]
	public void The_CSV_reader_splits_quoted_and_plain_fields_into_its_grid_and_prints_it()
	{
		Play.Start();
		// SplitCsvLine keeps commas inside quotes, strips the outer quotes, leaves doubled quotes
		// doubled and returns an empty string for an empty field.
		Assert.Equal(new[] { "a", "b,c", "say \"\"hi\"\"", "", "d" }, CSVReader.SplitCsvLine("a,\"b,c\",\"say \"\"hi\"\"\",,d"));
		// The grid is indexed [column, row] and is one larger than the widest line and the line
		// count, so 2 fields and 3 lines give 3 by 4. Unlike SplitCsvLine, it turns doubled quotes
		// into single ones. A short line leaves nulls, as the last line's missing second field
		// shows.
		string[,] grid = CSVReader.SplitCsvGrid("name,said\n\"Ann\",\"she said \"\"hi\"\"\"\nBob");
		Assert.Equal(3, grid.GetLength(0));
		Assert.Equal(4, grid.GetLength(1));
		Assert.Equal("she said \"hi\"", grid[1, 1]);
		Assert.Null(grid[1, 2]);
		Play.Log.Clear();
		CSVReader.DebugOutputGrid(grid);
		// DebugOutputGrid logs the whole grid as one entry: each row's fields are followed by |
		// and the row ends with a newline, with nulls printed as empty.
		Assert.Equal(new[] { "name|said|\nAnn|she said \"hi\"|\nBob||\n" }, Play.Log);
	}

	[Fact]
	public void The_language_list_shows_the_languages_and_a_choice_switches_the_language()
	{
		Play.Start();
		PlayerPrefs.SetString("Language", "Deutsch");
		Localization localization = Scenes.Obj("Localization").AddComponent<Localization>();
		localization.languages = new[] { new TextAsset { name = "English" }, null, new TextAsset { name = "Deutsch" } };
		UIPopupList list = Scenes.Obj("LanguageList").AddComponent<UIPopupList>();
		list.items.Add("Language");
		list.gameObject.AddComponent<LanguageSelection>();
		Host.Frame();
		// After one frame, the null entry in languages is skipped, the placeholder item is
		// replaced and the saved preference picks the value. Setting the value switches the
		// current language and saves it back.
		Assert.Equal(new[] { "English", "Deutsch" }, list.items);
		Assert.Equal("Deutsch", list.value);

		list.value = "English";
		Assert.Equal("English", Localization.instance.currentLanguage);
		Assert.Equal("English", PlayerPrefs.GetString("Language"));
		Assert.Empty(Host.Errors);
	}
}
