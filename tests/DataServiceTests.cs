/*
 * Checks that the first load of a named database copies the bundled file from streaming assets
 * into the persistent data folder, and that a later load opens that copy. A value changed through
 * the first load must still be there on the second.
 */
using System.IO;
using SQLite;
using UnityEngine;
using Xunit;

public class DataServiceTests
{
	[Fact]
	public void FirstLoadCopiesTheBundledDatabaseAndLaterLoadsOpenTheCopy()
	{
		Simulator.Reset();
		Simulator.PersistentDataPath = TestGame.DataPath;
		string bundled = Path.Combine(Application.streamingAssetsPath, "Databases", "trail.db");
		string copy = Path.Combine(TestGame.DataPath, "Databases", "trail.db");
		Directory.CreateDirectory(Path.GetDirectoryName(bundled));
		// Both files are removed first, so the bundled file holds only the one row written below
		// and the first load finds no copy.
		File.Delete(bundled);
		if (File.Exists(copy))
			File.Delete(copy);
		using (SQLiteConnection bundle = new SQLiteConnection(bundled))
		{
			bundle.Execute("CREATE TABLE Station (Name TEXT)");
			bundle.Execute("INSERT INTO Station VALUES (?)", "Pfalz");
		}

		DataService loaded = null;
		new DataService("trail.db").Load(service => loaded = service);
		Assert.True(File.Exists(copy));
		Assert.Equal("Pfalz", loaded.Connection.ExecuteScalar<string>("SELECT Name FROM Station"));
		loaded.Connection.Execute("UPDATE Station SET Name = ?", "Wiese");
		loaded.Connection.Close();

		new DataService("trail.db").Load(service => loaded = service);
		Assert.Equal("Wiese", loaded.Connection.ExecuteScalar<string>("SELECT Name FROM Station"));
		loaded.Connection.Close();
	}
}
