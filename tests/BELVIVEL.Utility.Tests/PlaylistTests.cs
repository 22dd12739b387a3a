/*
 * Covers playlist records: adding playlists with unique, non-empty names and one default; the
 * order in which PlayList lists library entries before user playlists; item counts in FullName;
 * and how dbAquariumPlaylists stores names per UI culture. Each test resets all catalogue tables
 * first and re-reads through new collection instances to see what reached the database. The
 * alphabetizing option is written through dbApplicationOptions, and the culture test swaps
 * CurrentUICulture and restores it in finally.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using BELVIVEL.Utility.Resources;
using Imaging.SQL;
using Xunit;

namespace BELVIVEL.Utility.Tests
{
    public class PlaylistTests
    {
        [Fact]
        public void AddingAPlaylistAsTheDefaultMarksItAndOnlyIt()
        {
            Settings.Reset(Catalogue.Tables);
            PlayList lists = new PlayList();
            Assert.True(lists.AddPlaylist("Braces", "Before braces", 1, true));
            Assert.Equal("Braces", PlayList.GetDefaultPlaylist().Name);
            UserPlayList users = new UserPlayList();
            // Marking a second playlist as default through UserPlayList moves the mark, as read
            // back by the static GetDefaultPlaylist.
            Assert.True(users.AddPlaylist("Retention", "", 2, true));
            Assert.Equal("Retention", UserPlayList.GetDefaultPlaylist().Name);
            // The uniqueness check on names ignores case, and an empty name is refused.
            Assert.False(users.AddPlaylist("retention", "", 3, false));
            Assert.False(users.AddPlaylist("", "", 3, false));

            Assert.True(lists.SetPlaylistAsDefault(lists["Braces"].ID));
            Assert.Equal("Braces", PlayList.GetDefaultPlaylist().Name);
            // After ClearDefaultPlaylist, no playlist is marked and GetDefaultPlaylist returns
            // null.
            Assert.True(lists.ClearDefaultPlaylist());
            Assert.Null(PlayList.GetDefaultPlaylist());
        }

        [Fact]
        public void LoadListsLibrariesFirstThenPlaylistsByIndexOrByName()
        {
            Settings.Reset(Catalogue.Tables);
            Catalogue.Libraries();
            PlayList lists = new PlayList();
            lists.AddPlaylist("Zeta", "", 1, false);
            lists.AddPlaylist("Alpha", "", 2, false);
            // The 16 entries are 14 library entries, which include the three rows from
            // Catalogue.Libraries, followed by the two playlists in index order, 1 then 2.
            Assert.Equal(16, lists.Count);
            Assert.All(lists.Take(14), l => Assert.True(l.IsInternalLibrary));
            Assert.Equal(new[] { "Zeta", "Alpha" }, lists.Skip(14).Select(l => l.Name));
            // Each group starts with an entry whose ListType names the group.
            Assert.Equal(new[] { Resource.Libraries, Resource.Playlists }, new[] { lists[0].ListType, lists[14].ListType });
            Assert.Equal(new[] { Resource.AllMisarioMediaLibTooltip, "" }, new[] { lists[0].Tooltip, lists[14].Tooltip });

            dbApplicationOptions options = new dbApplicationOptions("WHERE aoKey = 'AQAlphabetizePlaylists'", "");
            // Storing AQAlphabetizePlaylists as "1" makes a fresh load order playlists by name
            // instead of by index.
            Assert.True(options.Insert(new dbApplicationOption("", "AQAlphabetizePlaylists", "1", 1, "")));
            Assert.Equal(new[] { "Alpha", "Zeta" }, new UserPlayList().Select(l => l.Name));

            Assert.True(lists.SetPlaylistIndex(lists["Zeta"].ID, 0));
            // Built-in libraries cannot be reindexed.
            Assert.False(lists.SetPlaylistIndex(Resource.Favorites, 0));
            Assert.Equal(0, new UserPlayList()["Zeta"].Index);
        }

        [Fact]
        public void FullNameCountsTheItemsOfAPlaylistOrALibrary()
        {
            Settings.Reset(Catalogue.Tables);
            Guid a = Catalogue.Presentation("A", 1, "presIsFavorite"), b = Catalogue.Presentation("B");
            PlayList lists = new PlayList();
            lists.AddPlaylist("Visit", "", 0, false);
            dbAquariumPlaylist visit = lists["Visit"];
            lists.AddPlaylistItem(visit.ID, "", "", a.ToString(), "a");
            lists.AddPlaylistItem(visit.ID, "", "", b.ToString(), "b");
            // FullName is the name followed by the item count in parentheses.
            Assert.Equal("Visit (2)", visit.FullName);
            Assert.Equal(Resource.Favorites + " (1)", lists[Resource.Favorites].FullName);

            Assert.True(lists.DeletePlaylist(visit.ID));
            Assert.Null(new PlayList()["Visit"]);
            // After deletion, the count helper reports zero for that id.
            Assert.Equal(" (0)", dbAquariumPlaylists.GetLibraryItemsCount("Visit", visit.ID, false));
        }

        [Fact]
        public void AnEmptyNameFallsBackToTheFirstLocalizedOneAndARenameEmptiesStaleLocaleNames()
        {
            Settings.Reset(Catalogue.Tables);
            Guid old = Guid.NewGuid();
            // The seeded row has only the default name column and the column suffixed 1041 set.
            Settings.Exec("INSERT INTO AquariumPlaylists (playlistID, playlistName, playlistName1041, playlistIndex) VALUES (@p0, 'Old', 'Furui', 0)", old);
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            // it-IT has LCID 1040, so names written in this block go to the playlistName1040
            // column.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("it-IT");
            try
            {
                dbAquariumPlaylists lists = new dbAquariumPlaylists("WHERE playlistID IS NOT NULL", "");
                Assert.True(lists.Insert(new dbAquariumPlaylist("", "Nuova", "Descrizione", 1, false, false)));
                // Renaming row 0 under it-IT writes the 1040 column and empties both the default
                // and the 1041 columns, as the query below checks.
                Assert.True(lists.Update(0, new dbAquariumPlaylist("", "Vecchia", "", 0, false, false)));
                // A name that differs only in case is refused, and so is an empty name.
                Assert.False(lists.Update(1, new dbAquariumPlaylist("", "vecchia", "", 0, false, false)));
                Assert.False(lists.Update(1, new dbAquariumPlaylist("", "", "", 0, false, false)));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
            DataTableReader row = Settings.Query("SELECT playlistName, playlistName1041, playlistName1040 FROM AquariumPlaylists WHERE playlistID = @p0", old);
            Assert.True(row.Read());
            Assert.Equal(new object[] { DBNull.Value, DBNull.Value, "Vecchia" }, new[] { row[0], row[1], row[2] });

            dbAquariumPlaylists english = new dbAquariumPlaylists("WHERE playlistID IS NOT NULL", "");
            // Under the restored culture, each row shows its 1040 name in index order, since only
            // that column holds a value.
            Assert.Equal(new[] { "Vecchia", "Nuova" }, english.Rows.Select(r => r.Name));
            Assert.Equal("Descrizione", english.Rows[1].Description);
            Assert.True(english.Delete(1));
            Assert.Single(english.Rows);
        }
    }
}
