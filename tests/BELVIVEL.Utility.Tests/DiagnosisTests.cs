/*
 * Tests AquariumDiagnosisList against a database that each test empties first with
 * Settings.Reset(Catalogue.Tables), so no test sees another's rows. Rows are made through the
 * list's own Insert, through raw SQL in Settings.Exec and through the Catalogue helpers that add
 * presentations and link tables. Names loads a freshly configured list and returns its names in
 * load order. The expected arrays always start with Resource.All whenever at least one diagnosis
 * matches. When none matches, the result is empty with no All entry at all.
 */
using System;
using System.Linq;
using BELVIVEL.Utility.Resources;
using Imaging.SQL;
using Xunit;

namespace BELVIVEL.Utility.Tests
{
    public class DiagnosisTests
    {
        /// <summary>
        /// Load runs only here, after any filter set in an object initializer, so the list is read
        /// with those filters. Names are kept in the list's own order, unlike LibraryTests.Load,
        /// which sorts them.
        /// </summary>
        private static string[] Names(AquariumDiagnosisList list)
        {
            list.Load();
            return list.Diagnoses.Select(d => d.Name).ToArray();
        }

        [Fact]
        public void InsertRefusesAnEmptyOrTakenNameAndHandsBackTheExistingId()
        {
            Settings.Reset(Catalogue.Tables);
            AquariumDiagnosisList list = new AquariumDiagnosisList();
            // A diagnosis whose name is empty is refused outright.
            Assert.False(list.Insert(new Diagnosis("", "", false)));
            Diagnosis first = new Diagnosis("", "Crowding", false);
            Assert.True(list.Insert(first));
            // The name differs from "Crowding" only in case, and it is still refused. Insert then
            // writes the id of the diagnosis already stored into the one passed in, so again.ID
            // ends up equal to first.ID.
            Diagnosis again = new Diagnosis("", "crowding", true);
            Assert.False(list.Insert(again));
            Assert.Equal(first.ID, again.ID);
        }

        [Fact]
        public void LoadsAllByIdByPresentationAndUpdatesAndDeletes()
        {
            Settings.Reset(Catalogue.Tables);
            AquariumDiagnosisList list = new AquariumDiagnosisList();
            Diagnosis crowding = new Diagnosis("", "Crowding", false), spacing = new Diagnosis("", "Spacing", true);
            list.Insert(crowding);
            list.Insert(spacing);
            // diagOrder is set by hand so that Spacing (1) loads before Crowding (2). This is the
            // opposite of both insert order and alphabetical order, so the assertion at 455 shows
            // that loading sorts by diagOrder.
            Settings.Exec("UPDATE AquariumDiagnosis SET diagOrder = 1 WHERE diagID = @p0", new Guid(spacing.ID));
            Settings.Exec("UPDATE AquariumDiagnosis SET diagOrder = 2 WHERE diagID = @p0", new Guid(crowding.ID));
            Guid pres = Catalogue.Presentation("Expander");
            Catalogue.Link("AquariumDiagPresentation", new Guid(crowding.ID), pres);

            AquariumDiagnosisList all = new AquariumDiagnosisList();
            Assert.Equal(new[] { Resource.All, "Spacing", "Crowding" }, Names(all));
            // Index 1 is Spacing, because index 0 is the All entry. Spacing was inserted with true
            // as its third argument, so that argument is expected to surface as IsExternal.
            Assert.True(all.Diagnoses[1].IsExternal);

            AquariumDiagnosisList byId = new AquariumDiagnosisList { DiagnosisID = spacing.ID };
            Assert.Equal(new[] { Resource.All, "Spacing" }, Names(byId));
            AquariumDiagnosisList byPresentation = new AquariumDiagnosisList { PresentationID = pres.ToString() };
            Assert.Equal(new[] { Resource.All, "Crowding" }, Names(byPresentation));

            // Update and Delete take list positions that count the All entry. Index 1 renames
            // Spacing to Gaps while it keeps its place, and index 2 deletes Crowding. The last
            // delete then removes the renamed row by its id string.
            Assert.True(all.Update(1, new Diagnosis("", "Gaps", false)));
            Assert.Equal(new[] { Resource.All, "Gaps", "Crowding" }, Names(new AquariumDiagnosisList()));
            Assert.True(all.Delete(2));
            Assert.True(all.Delete(spacing.ID));
            Assert.Empty(Names(new AquariumDiagnosisList()));
        }

        [Fact]
        public void SearchMatchesNamesTreatmentsAndPresentationsWhateverTheCase()
        {
            Settings.Reset(Catalogue.Tables);
            AquariumDiagnosisList list = new AquariumDiagnosisList();
            Diagnosis open = new Diagnosis("", "Open Bite", false), deep = new Diagnosis("", "Deep Bite", false), cross = new Diagnosis("", "Crossbite", false);
            list.Insert(open);
            list.Insert(deep);
            list.Insert(cross);
            // This treatment is linked to no diagnosis, while Palatal Expander is linked to
            // Crossbite. The searches below therefore match a treatment name only through a link.
            Settings.Exec("INSERT INTO AquariumTreatment (treatID, treatName) VALUES (@p0, 'Bite Plate')", Guid.NewGuid());
            Guid treat = Guid.NewGuid();
            Settings.Exec("INSERT INTO AquariumTreatment (treatID, treatName) VALUES (@p0, 'Palatal Expander')", treat);
            Catalogue.Link("AquariumDiagTreatment", new Guid(cross.ID), treat);
            Guid pres = Catalogue.Presentation("Habit Appliance");
            Catalogue.Link("AquariumDiagPresentation", new Guid(open.ID), pres);

            // Each search differs in case from the stored text, and each reaches a different
            // field: a diagnosis name, the name of a linked treatment, and the name of a linked
            // presentation. A search holding an apostrophe is expected to find nothing rather than
            // break the query.
            Assert.Equal(new[] { Resource.All, "Deep Bite" }, Names(new AquariumDiagnosisList { Search = "DEEP" }));
            Assert.Equal(new[] { Resource.All, "Crossbite" }, Names(new AquariumDiagnosisList { Search = "expander" }));
            Assert.Equal(new[] { Resource.All, "Open Bite" }, Names(new AquariumDiagnosisList { Search = "habit" }));
            Assert.Empty(Names(new AquariumDiagnosisList { Search = "o'brien" }));
        }

        [Fact]
        public void ASearchEndingInIOrIiLeavesOutNamesThatGoOnWithAnotherI()
        {
            Settings.Reset(Catalogue.Tables);
            AquariumDiagnosisList list = new AquariumDiagnosisList();
            foreach (string name in new[] { "Class I", "Class II", "Class III" })
                list.Insert(new Diagnosis("", name, false));

            // "class i" is a prefix of all three names, yet only "Class I" is expected. Likewise
            // "Class II" leaves out "Class III", while "class" alone finds all three. The final
            // check subtracts 1 for the All entry.
            Assert.Equal(new[] { Resource.All, "Class I" }, Names(new AquariumDiagnosisList { Search = "class i" }));
            Assert.Equal(new[] { Resource.All, "Class II" }, Names(new AquariumDiagnosisList { Search = "Class II" }));
            Assert.Equal(3, Names(new AquariumDiagnosisList { Search = "class" }).Length - 1);
        }

        [Fact]
        public void WithinALibraryOrAPlaylistOnlyItsPresentationsCount()
        {
            Settings.Reset(Catalogue.Tables);
            AquariumDiagnosisList list = new AquariumDiagnosisList();
            Diagnosis fav = new Diagnosis("", "Favored", false), played = new Diagnosis("", "Played", false), listed = new Diagnosis("", "Listed", false);
            list.Insert(fav);
            list.Insert(played);
            list.Insert(listed);
            // Each diagnosis is tied to one presentation that belongs to a single kind of
            // collection: favourites (presIsFavorite), recently played (Catalogue.Played) or a
            // user playlist. Filtering by PlaylistID should then yield exactly one diagnosis.
            Guid favPres = Catalogue.Presentation("Fav", 1, "presIsFavorite");
            Guid playedPres = Catalogue.Presentation("Played");
            Guid listedPres = Catalogue.Presentation("Listed");
            Catalogue.Link("AquariumDiagPresentation", new Guid(fav.ID), favPres);
            Catalogue.Link("AquariumDiagPresentation", new Guid(played.ID), playedPres);
            Catalogue.Link("AquariumDiagPresentation", new Guid(listed.ID), listedPres);
            Catalogue.Played(playedPres, 2);
            PlayList playlists = new PlayList();
            playlists.AddPlaylist("Consult", "", 0, false);
            // The playlist's id is read back by name, because AddPlaylist is not used for its
            // result. That id is also what the diagnosis filter takes at 528.
            string playlistID = playlists["Consult"].ID;
            playlists.AddPlaylistItem(playlistID, "", "", listedPres.ToString(), "listed");

            Assert.Equal(new[] { Resource.All, "Favored" }, Names(new AquariumDiagnosisList { PlaylistID = Resource.Favorites }));
            Assert.Equal(new[] { Resource.All, "Played" }, Names(new AquariumDiagnosisList { PlaylistID = Resource.RecentlyPlayed }));
            Assert.Equal(new[] { Resource.All, "Listed" }, Names(new AquariumDiagnosisList { PlaylistID = playlistID }));
            // A search is applied together with the playlist filter, narrowing within Favorites
            // and not across all diagnoses.
            Assert.Equal(new[] { Resource.All, "Favored" }, Names(new AquariumDiagnosisList { PlaylistID = Resource.Favorites, Search = "fav" }));
        }
    }
}
