/*
 * Checks two data paths. TextResource lookups in the default language, in the "us" table, and the
 * marker strings returned for a missing key or a missing table. A list of serializable rows saved
 * through BinaryLoad's zipped binary file and read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CoreSystem;
using Xunit;

public class DataFileTests
{
	[Fact]
	public void TextResourceReadsTheTablesUnderTextCsv()
	{
		// Initialize runs before any Get, and "jp" is the language the two-argument Get reads.
		TextResource.Initialize("jp");

		Assert.Equal("タイトルに戻りますか？", TextResource.Get("system_system", "dialog_title"));
		Assert.Equal("Return to the title?", TextResource.Get("us", "system_system", "dialog_title"));
		Assert.Equal("ゲームを終了しますか？\n保存していないデータは失われます", TextResource.Get("system_system", "dialog_quit", true));
		Assert.Equal("!system_system!", TextResource.Get("system_system", "no_such_key"));
		Assert.Equal("!!!", TextResource.Get("no_such_table", "dialog_title"));
	}

	[Serializable]
	public class Row
	{
		public int id;
		public string name;
		public float rate;
		public List<int> values = new List<int>();
	}

	[Fact]
	public void BinaryFileZipKeepsTheValues()
	{
		// Env.Persistent is a per-process temporary folder, so this file never lands among real
		// saves.
		string path = Path.Combine(Env.Persistent, "rows.bytes");
		var rows = new List<Row>
		{
			new Row { id = 1, name = "first", rate = 0.5f, values = { 3, 4 } },
			new Row { id = 2, name = "second", rate = 1.25f },
		};

		BinaryLoad.SaveToBinaryFileZip(rows, path);
		List<Row> back = BinaryLoad.LoadFromBinaryFileZip<List<Row>>(path);

		Assert.Equal(2, back.Count);
		Assert.Equal("first", back[0].name);
		Assert.Equal(0.5f, back[0].rate);
		Assert.Equal(new[] { 3, 4 }, back[0].values);
		Assert.Equal(2, back[1].id);
		Assert.Equal(1.25f, back[1].rate);
	}
}
