/*
 * Exercises playlist items through three layers: the PlayList and UserPlayList collections, which
 * add, reorder and remove items by playlist id; AquariumPresentationList, which loads the
 * presentations a playlist or library shows; and the dbAquariumPlaylistItems table wrapper with
 * its per-row dbAquariumPlaylistItem. Each test empties every catalogue table through
 * Settings.Reset and seeds presentations with Catalogue.Presentation. Results are checked by
 * re-reading the items through Items, so what reached the database is compared rather than what is
 * cached. Names from Resource serve as ids for the built-in libraries, which refuse items, except
 * SharedMedia, which stores per-patient shares.
 */
using System;
using System.Data;
using System.Linq;
using BELVIVEL.Utility.Resources;
using Imaging.SQL;
using Xunit;

namespace BELVIVEL.Utility.Tests
{
    public class PlaylistItemTests
    {
        /// <summary>
        /// Builds a fresh table read limited to one playlist; sqlGUID turns the id into SQL text
        /// for the WHERE clause.
        /// </summary>
        private static dbAquariumPlaylistItems Items(string playlistID)
        {
            return new dbAquariumPlaylistItems("WHERE playlistID = " + new dbConnection().sqlGUID(playlistID), "");
        }

        [Fact]
        public void PresentationsAreAddedAtTheNextIndexAndLibrariesRefuseThem()
        {
            Settings.Reset(Catalogue.Tables);
            // The presIsFavorite flag makes this presentation the single entry the Favorites
            // library loads.
            Catalogue.Presentation("Brushing", 1, "presIsFavorite");
            Guid flossing = Catalogue.Presentation("Flossing");
            PlayList lists = new PlayList();
            lists.AddPlaylist("Hygiene", "", 0, false);
            string hygiene = lists["Hygiene"].ID;

            // Loading Favorites produces a Presentation object, which is the form the object
            // overload of AddPlaylistItem takes.
            AquariumPresentationList favorites = new AquariumPresentationList { PlaylistID = Resource.Favorites };
            favorites.Load();
            Presentation brushing = favorites.Presentations.Single();
            Assert.True(lists.AddPlaylistItem(hygiene, brushing));
            Assert.True(lists.AddPlaylistItem(hygiene, "", "", flossing.ToString(), "flossing"));
            // The Everything and Favorites libraries refuse new items, and an empty playlist id
            // fails as well.
            Assert.False(lists.AddPlaylistItem(Resource.Everything, brushing));
            Assert.False(lists.AddPlaylistItem(Resource.Favorites, "", "", flossing.ToString(), "flossing"));
            Assert.False(lists.AddPlaylistItem("", "", "", flossing.ToString(), "flossing", 0, 0));

            dbAquariumPlaylistItems items = Items(hygiene);
            // Indexes follow insertion order, 0 then 1; the object overload stores "Brushing" as
            // Filename, while the string overload keeps the caller's "flossing".
            Assert.Equal(new[] { 0, 1 }, items.Rows.Select(i => i.Index));
            Assert.Equal(new[] { "Brushing", "Flossing" }, items.Rows.Select(i => i.Description));
            Assert.Equal(new[] { "Brushing", "flossing" }, items.Rows.Select(i => i.Filename));
            // Keywords are copied from the presentation row, which Catalogue.Presentation fills
            // with the name plus " words".
            Assert.Equal("Flossing words", items.Rows[1].Keywords);

            // Moving the second item to index 0 and then removing the first leaves only Flossing;
            // removal through a library id fails.
            Assert.True(PlayList.UpdatePlaylistItemIndex(hygiene, items.Rows[1].ID, 0));
            Assert.True(lists.RemovePlaylistItem(hygiene, items.Rows[0].ID));
            Assert.False(lists.RemovePlaylistItem(Resource.Everything, items.Rows[1].ID));
            Assert.Equal(new[] { "Flossing" }, Items(hygiene).Rows.Select(i => i.Description));
        }

        [Fact]
        public void APlaylistsPresentationKeepsItsEditsWhenAddedToAnotherPlaylist()
        {
            Settings.Reset(Catalogue.Tables);
            Guid pres = Catalogue.Presentation("Extraction");
            UserPlayList lists = new UserPlayList();
            lists.AddPlaylist("First", "", 0, false);
            lists.AddPlaylist("Second", "", 1, false);
            // UserPlayList's longer overload stores an edit range of 120 to 480 on the item.
            Assert.True(lists.AddPlaylistItem(lists["First"].ID, "", "", pres.ToString(), "extraction", 120, 480));

            // A new PlayList sees playlists created through UserPlayList because both read the
            // same table.
            PlayList playlists = new PlayList();
            AquariumPresentationList first = new AquariumPresentationList { PlaylistID = playlists["First"].ID };
            first.Load();
            Presentation edited = first.Presentations.Single();
            Assert.Equal(new long[] { 120, 480 }, new[] { edited.EditStart, edited.EditEnd });
            // Adding an already edited presentation to another playlist carries over its
            // presentation id, file name and edit range.
            Assert.True(playlists.AddPlaylistItem(playlists["Second"].ID, edited));

            dbAquariumPlaylistItem copy = Items(playlists["Second"].ID).Rows.Single();
            Assert.Equal(new object[] { pres.ToString(), "extraction", 120L, 480L }, new object[] { copy.PresentationID, copy.Filename, copy.EditStart, copy.EditEnd });
        }

        [Fact]
        public void TheSharedMediaLibraryAddsRemovesAndReordersAPatientsShares()
        {
            Settings.Reset(Catalogue.Tables);
            Guid one = Catalogue.Presentation("One"), two = Catalogue.Presentation("Two");
            PlayList lists = new PlayList();
            // SharedMedia items are keyed by the static Presentation.PatientGUID; it is set to a
            // fresh patient here and reset in finally so the value does not leak into later tests.
            Presentation.PatientGUID = Guid.NewGuid();
            try
            {
                Assert.True(lists.AddPlaylistItem(Resource.SharedMedia, "", "", one.ToString(), ""));
                Assert.True(new UserPlayList().AddPlaylistItem(Resource.SharedMedia, "", "", two.ToString(), "", 0, 0));
                // A second share of the same presentation for this patient is refused, whichever
                // collection made the first one.
                Assert.False(lists.AddPlaylistItem(Resource.SharedMedia, "", "", two.ToString(), ""));
                DataTableReader shares = Settings.Query("SELECT shareIndex FROM AquariumShares WHERE patID = @p0 ORDER BY shareIndex", Presentation.PatientGUID);
                // Each Read advances one row, and -1 marks a missing row, so {0, 1} proves two
                // shares indexed 0 and 1 in order.
                Assert.Equal(new[] { 0, 1 }, new[] { shares.Read() ? shares.GetInt32(0) : -1, shares.Read() ? shares.GetInt32(0) : -1 });

                // For shared media the item id is the presentation id, and index 5, past the two
                // shares, is accepted.
                Assert.True(PlayList.UpdatePlaylistItemIndex(Resource.SharedMedia, two.ToString(), 5));
                Assert.True(lists.RemovePlaylistItem(Resource.SharedMedia, one.ToString()));
                AquariumPresentationList shared = new AquariumPresentationList { PlaylistID = Resource.SharedMedia };
                shared.Load();
                Assert.Equal("Two", shared.Presentations.Single().Name);
            }
            finally
            {
                Presentation.PatientGUID = Guid.Empty;
            }
        }

        [Fact]
        public void ItemsLoadUpdateClearAndDeleteAndAnItemSavesItself()
        {
            Settings.Reset(Catalogue.Tables);
            Guid pres = Catalogue.Presentation("Retainer care");
            Guid playlist = Guid.NewGuid();
            dbAquariumPlaylistItems items = new dbAquariumPlaylistItems();
            // An item with an empty playlist id is refused; index -1 on the other two is replaced,
            // and they reload as 0 and 1.
            Assert.False(items.Insert(new dbAquariumPlaylistItem("", "", "", "", -1, pres.ToString(), "f", "", false, 0, 0)));
            Assert.True(items.Insert(new dbAquariumPlaylistItem("", playlist.ToString(), "Night wear", "night", -1, pres.ToString(), "f", "", false, 0, 0)));
            Assert.True(items.Insert(new dbAquariumPlaylistItem("", playlist.ToString(), "", "", -1, pres.ToString(), "g", "", false, 0, 0)));

            dbAquariumPlaylistItems loaded = Items(playlist.ToString());
            // The second item's empty description falls back to the presentation's description.
            Assert.Equal(new[] { "Night wear", "Retainer care" }, loaded.Rows.Select(i => i.Description));
            Assert.Equal(new[] { 0, 1 }, loaded.Rows.Select(i => i.Index));

            // Update rewrites row 1 with index 4, which places it after row 0; ClearCustomFields
            // turns row 0's "Night wear" back into the presentation's description.
            Assert.True(loaded.Update(1, new dbAquariumPlaylistItem("", playlist.ToString(), "Day wear", "", 4, pres.ToString(), "g", "", true, 10, 20)));
            Assert.True(loaded.ClearCustomFields(0, loaded.Rows[0]));
            Assert.Equal(new[] { "Retainer care", "Day wear" }, Items(playlist.ToString()).Rows.Select(i => i.Description));

            dbAquariumPlaylistItem item = new dbAquariumPlaylistItem();
            // Loading by id brings back the Index, IsEdited and edit range written by Update, and
            // SaveToDB writes the changed Filename to the same row.
            Assert.True(item.Load(new Guid(loaded.Rows[1].ID)));
            Assert.Equal(new object[] { 4, true, 10L, 20L }, new object[] { item.Index, item.IsEdited, item.EditStart, item.EditEnd });
            item.Filename = "h";
            Assert.True(item.SaveToDB());
            Assert.Equal("h", Items(playlist.ToString()).Rows[1].Filename);
            // Loading an unknown id returns false.
            Assert.False(new dbAquariumPlaylistItem().Load(Guid.NewGuid()));

            // Delete works either by position or by id string; once the row is gone, SaveToDB on
            // the loaded item reports false.
            Assert.True(loaded.Delete(0));
            Assert.True(loaded.Delete(item.ID));
            Assert.Empty(Items(playlist.ToString()).Rows);
            Assert.False(item.SaveToDB());
        }
    }
}
