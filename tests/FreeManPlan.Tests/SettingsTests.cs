/*
 * Checks clSettings against the shared database. Values saved by one instance are read back by a
 * fresh one and then reset, and IsNewVersionAvailable counts only a version above
 * DatabaseFixture.Version as new.
 */
using Xunit;

namespace se.alvotix.FreeManPlan.Tests
{
	[Collection("Database")]
	public class SettingsTests
	{
		public SettingsTests(DatabaseFixture db) { }

		[Fact]
		public void SettingsAreSavedAndReadBack()
		{
			clSettings settings = new clSettings();
			settings.getSettings();
			settings.Language = (int)Lang.English;
			settings.NormalSpellTimeFrom = "07:30";
			settings.SnapToGrid = false;
			Assert.True(settings.saveSettings());

			clSettings again = new clSettings();
			again.getSettings();
			// Language is read back as the stored int; English is expected to be 3000.
			Assert.Equal(3000, again.Language);
			Assert.Equal("07:30", again.NormalSpellTimeFrom);
			Assert.False(again.SnapToGrid);
			// Puts back the values that later tests expect.
			again.Language = (int)Lang.Swedish;
			again.SnapToGrid = true;
			again.saveSettings();
		}

		[Fact]
		public void OnlyANewerVersionThanTheDatabasesIsNew()
		{
			clSettings settings = new clSettings();
			Assert.True(settings.IsNewVersionAvailable("2.0.1"));
			Assert.False(settings.IsNewVersionAvailable(DatabaseFixture.Version));
			Assert.False(settings.IsNewVersionAvailable("1.9.9"));
		}
	}
}
