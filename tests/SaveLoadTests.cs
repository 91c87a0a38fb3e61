/*
 * Checks the saved files. The start counter is kept in the preferences. The welcome-back call's
 * reset deletes the saves. IOHandler writes a default for a missing or empty file. LoadSave
 * appends, copies and deletes. The loaders and savers are swapped in by hand. SECRET's text on
 * disk differs from what Load returns, while PLAIN's is read as written. ClearSaves has to run
 * before LoadSave is first used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Braravex.Engine.Core;
using Braravex.Engine.IO;
using Braravex.SN.IO;
using UnityEngine;
using Xunit;

public class SaveLoadTests
{
	private static readonly FileType SECRET = new FileType("Secret", true, "1");
	private static readonly FileType PLAIN = new FileType("Plain", false);

	[Fact]
	public void EachStartCountsUpInThePreferencesFileWhichIsScrambledOnDiskAndLoadsBack()
	{
		TestGame.Start();
		TestGame.Start(clearSaves: false);
		TestGame.Start(clearSaves: false);

		SNPrefs prefs = GameController.Self.IoHandler.Prefs;
		// Three starts, the first with saves cleared, give a count of 3.
		Assert.Equal(3, prefs.AppStartCount);
		Assert.False(prefs.IsFirstAppStart);
		// The key is absent from the raw file, yet LoadSave.Load returns it as JSON, so Load
		// undoes the scrambling.
		Assert.DoesNotContain("appStartCount", File.ReadAllText(DataFile(prefs.GetFileType())));
		Assert.Contains("\"appStartCount\":3", LoadSave.Load(prefs.GetFileType()));
	}

	[Fact]
	public void ConfirmingTheResetInTheWelcomeBackCallDeletesTheSavesAndStartsANewGame()
	{
		TestGame.Start();
		TestGame.Start(clearSaves: false);
		// A second resumed game in the same process, as after the ending scene.
		TestGame.Start(clearSaves: false);
		// Each wait lets a message print before its button is clicked.
		Program.Wait(3);
		TestGame.Click("BtnContinue");
		Program.Wait(3);
		TestGame.Click("BtnAnswer1");
		Program.Wait(3);
		// A stale file is written just before the reset is confirmed.
		File.WriteAllText(DataFile(PLAIN), "old");

		// Confirming logs no error; afterwards that file is gone, the counter restarts at 1 and a
		// new game's entry panel shows.
		Assert.DoesNotContain("Error", TestGame.Logged(() => TestGame.Click("BtnAnswer2")));
		Program.Wait(1);

		Assert.False(File.Exists(DataFile(PLAIN)));
		Assert.Equal(1, GameController.Self.IoHandler.Prefs.AppStartCount);
		Assert.NotNull(Program.FindActive("PnlEntry"));
	}

	[Fact]
	public void IOHandlerLoadsWhatWasSavedAndStoresADefaultForAMissingOrEmptyFile()
	{
		ClearSaves();
		IOHandler io = new IOHandler(new PersistentLoader(), new PersistentSaver());

		// A missing file loads as an empty dictionary and is stored as "{}".
		Assert.Empty(io.Load<Dictionary<string, int>>(SECRET));
		Assert.Equal("{}", LoadSave.Load(SECRET));
		io.Save(new Dictionary<string, int> { { "a", 1 } }, SECRET);
		Assert.Equal(1, io.Load<Dictionary<string, int>>(SECRET)["a"]);
		// An empty file is treated like a missing one.
		File.WriteAllText(DataFile(SECRET), "");
		Assert.Empty(io.Load<Dictionary<string, int>>(SECRET));
		Assert.Equal("{}", LoadSave.Load(SECRET));

		// ResetAll removes the whole Data folder.
		io.ResetAll();
		Assert.False(Directory.Exists(Path.GetDirectoryName(DataFile(SECRET))));
	}

	[Fact]
	public void LoadSaveAppendsCopiesAndDeletes()
	{
		ClearSaves();
		// A missing file gives "" from Load and null from LoadBytes.
		Assert.Equal("", LoadSave.Load(SECRET));
		Assert.Null(LoadSave.LoadBytes(SECRET));
		LoadSave.Save("{\"a\":1}", SECRET);
		// The third argument true appends instead of replacing.
		LoadSave.Save(",2", SECRET, true);
		Assert.Equal("{\"a\":1},2", LoadSave.Load(SECRET));

		LoadSave.Save("x", PLAIN);
		LoadSave.Save("y", PLAIN, true);
		Assert.Equal("xy", File.ReadAllText(DataFile(PLAIN)));
		LoadSave.Save("z", PLAIN);
		Assert.Equal("z", LoadSave.Load(PLAIN));

		// Overwrite from a missing path leaves the target alone. From an existing file it copies
		// the stored text, so loading PLAIN returns SECRET's file as it lies on disk.
		LoadSave.Overwrite(PLAIN, Path.Combine(TestGame.DataPath, "missing.sav"));
		Assert.Equal("z", LoadSave.Load(PLAIN));
		LoadSave.Overwrite(PLAIN, DataFile(SECRET));
		Assert.Equal(File.ReadAllText(DataFile(SECRET)), LoadSave.Load(PLAIN));
		LoadSave.SaveBytes(new byte[] { 1, 2 }, SECRET);
		Assert.Equal(new byte[] { 1, 2 }, LoadSave.LoadBytes(SECRET));

		// Deleting twice does not throw, but DeleteAll with the folder already gone throws
		// DirectoryNotFoundException.
		LoadSave.Delete(SECRET);
		LoadSave.Delete(SECRET);
		Assert.False(File.Exists(DataFile(SECRET)));
		LoadSave.DeleteAll();
		Assert.Throws<DirectoryNotFoundException>(LoadSave.DeleteAll);
	}

	[Fact]
	public void PersistentLoaderSeedsFromTheResourcesRootDefaultLoaderReadsDataAndDiscardSaverStoresNothing()
	{
		ClearSaves();
		// Two seed files with different values, one at the Resources root and one under Data, show
		// which one each loader reads.
		string resources = Path.Combine(AppContext.BaseDirectory, "Resources");
		Directory.CreateDirectory(Path.Combine(resources, "Data"));
		File.WriteAllText(Path.Combine(resources, "Secret_1.txt"), "{\"a\":1}");
		File.WriteAllText(Path.Combine(resources, "Data", "Secret_1.txt"), "{\"a\":2}");
		try
		{
			// PersistentLoader takes the root file and stores it in the saves, where LoadSave then
			// finds it.
			Assert.Equal("{\"a\":1}", new PersistentLoader().Load(SECRET));
			Assert.Equal("{\"a\":1}", LoadSave.Load(SECRET));

			ClearSaves();
			// DefaultLoader reads the Data copy; DiscardSaver stores nothing, so the value stays 2
			// and no save folder is created.
			IOHandler io = new IOHandler(new DefaultLoader(), new DiscardSaver());
			Assert.Equal(2, io.Load<Dictionary<string, int>>(SECRET)["a"]);
			io.Save(new Dictionary<string, int> { { "a", 3 } }, SECRET);
			Assert.Equal(2, io.Load<Dictionary<string, int>>(SECRET)["a"]);
			Assert.Empty(io.Load<Dictionary<string, int>>(PLAIN));
			Assert.Equal("", new DefaultLoader().Load(null));
			Assert.False(Directory.Exists(TestGame.DataPath));
		}
		finally
		{
			File.Delete(Path.Combine(resources, "Secret_1.txt"));
			File.Delete(Path.Combine(resources, "Data", "Secret_1.txt"));
		}
	}

	/// <summary>LoadSave reads the folder once, so it is set before LoadSave is first used.</summary>
	private static void ClearSaves()
	{
		Simulator.PersistentDataPath = TestGame.DataPath;
		if (Directory.Exists(TestGame.DataPath))
			Directory.Delete(TestGame.DataPath, true);
	}

	private static string DataFile(FileType type)
	{
		return Path.Combine(TestGame.DataPath, "Data", type.FullName);
	}
}
