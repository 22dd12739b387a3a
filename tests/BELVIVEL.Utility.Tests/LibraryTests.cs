/*
 * Tests the static library helpers of dbAquariumPlaylists and the presentation lists built for
 * each library, after Settings.Reset(Catalogue.Tables) has emptied the database. Library indexes
 * combine built-in libraries from the resources with the database rows that Catalogue.Libraries
 * writes, appearing as Ortho, Surgery and Pedo at indexes 1 to 3. The static state changed by some
 * tests, Presentation.PatientGUID and the thread's UI culture, is put back in finally blocks so
 * that later tests see the defaults.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using BELVIVEL.Utility.Resources;
using Imaging.SQL;
using Xunit;

namespace BELVIVEL.Utility.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// The names are sorted so that the assertions below do not depend on the order in which a
        /// library loads its presentations.
        /// </summary>
        private static string[] Load(string library)
        {
            AquariumPresentationList list = new AquariumPresentationList { PlaylistID = library };
            list.Load();
            return list.Presentations.Select(p => p.Name).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void NamesCountAndIndexesShowSharedMediaOnlyWithAPatient()
        {
            Settings.Reset(Catalogue.Tables);
            Catalogue.Libraries();
            // PatientGUID is static and shared. Guid.Empty stands for no patient, the state in
            // which Shared Media is left out.
            Presentation.PatientGUID = Guid.Empty;
            try
            {
                // With no patient there are 14 libraries at indexes 0 to 13. Shared Media still
                // answers at index 14, and GetPatientSharesIndex still returns 14. Index 15 lies
                // past every library and gives an empty name.
                Assert.Equal(14, dbAquariumPlaylists.GetLibraryCount());
                Assert.Equal(new[] { Resource.AllMisarioMedia, "Ortho", "Surgery", "Pedo", Resource.Manufacturer },
                    Enumerable.Range(0, 5).Select(dbAquariumPlaylists.GetLibraryName));
                Assert.Equal(Resource.SharedMedia, dbAquariumPlaylists.GetLibraryName(14));
                Assert.Equal("", dbAquariumPlaylists.GetLibraryName(15));
                Assert.Equal(14, dbAquariumPlaylists.GetPatientSharesIndex());
                Assert.Equal(Resource.RecentlyPlayed, dbAquariumPlaylists.GetRecentlyPlayedLibraryName());
                Assert.False(dbAquariumPlaylists.IsLibrary(Resource.SharedMedia));
                Assert.True(dbAquariumPlaylists.IsLibrary("Surgery"));

                Presentation.PatientGUID = Guid.NewGuid();
                // Once a patient is set, the count grows to 15 and Shared Media is accepted as a
                // library.
                Assert.Equal(15, dbAquariumPlaylists.GetLibraryCount());
                Assert.True(dbAquariumPlaylists.IsLibrary(Resource.SharedMedia));
                // Dropping is expected to be allowed on Hidden, Favorites and Shared Media, but
                // not on Everything or on a database library such as Ortho.
                Assert.Equal(new[] { true, true, true, false, false },
                    new[] { Resource.Hidden, Resource.Favorites, Resource.SharedMedia, Resource.Everything, "Ortho" }.Select(dbAquariumPlaylists.CanDrop));
                Assert.True(dbAquariumPlaylists.IsEverythingLibrary(Resource.Everything));
                Assert.False(dbAquariumPlaylists.IsHiddenLibrary(Resource.Everything));
            }
            finally
            {
                Presentation.PatientGUID = Guid.Empty;
            }
        }

        [Fact]
        public void ADatabaseLibraryNameAndTooltipFallBackToEnglish()
        {
            Settings.Reset(Catalogue.Tables);
            Guid[] ids = Catalogue.Libraries();
            // ids[1] is the second database row, the library shown as Surgery at index 2. Its
            // suffix 1040 is it-IT's entry in MisarioSettings.localeCultures.
            Settings.Exec("UPDATE AquariumLibrary SET libName1040 = 'Chirurgia', libTooltip1040 = 'Per chirurgia' WHERE libID = @p0", ids[1]);
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            // The UI culture belongs to the whole thread, so it is saved and then restored in
            // finally. Under it-IT only Surgery has Italian text, so Ortho and Pedo keep their
            // English names.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("it-IT");
            try
            {
                Assert.Equal(new[] { "Ortho", "Chirurgia", "Pedo" }, new[] { 1, 2, 3 }.Select(dbAquariumPlaylists.GetLibraryName));
                Assert.Equal("Per chirurgia", dbAquariumPlaylists.GetLibraryTooltip("Chirurgia"));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
            // Back in the original culture, a database library gives its stored tooltip and a
            // built-in library gives its tooltip from the resources. An unknown id or name gives
            // an empty string.
            Assert.Equal("Pedo presentations", dbAquariumPlaylists.GetLibraryTooltip("Pedo"));
            Assert.Equal(Resource.FavoritesLibTooltip, dbAquariumPlaylists.GetLibraryTooltip(Resource.Favorites));
            Assert.Equal("", dbAquariumPlaylists.GetLibraryTooltip(Guid.NewGuid().ToString()));
            Assert.Equal("", dbAquariumPlaylists.GetLibraryTooltip("No such library"));
            // Deleting the third database row (Pedo) leaves index 3 without a library, so its name
            // is empty.
            Settings.Exec("DELETE FROM AquariumLibrary WHERE libID = @p0", ids[2]);
            Assert.Equal("", dbAquariumPlaylists.GetLibraryName(3));
        }

        [Fact]
        public void EachLibraryLoadsThePresentationsItsSqlSelects()
        {
            Settings.Reset(Catalogue.Tables);
            Guid[] libs = Catalogue.Libraries();
            // The flag columns passed after the number decide which built-in libraries pick each
            // presentation up. Hidden and Image are expected in none of the broad libraries, and
            // Hidden appears only in Hidden.
            Guid plain = Catalogue.Presentation("Plain", 400);
            Catalogue.Presentation("New", 10);
            Catalogue.Presentation("Hidden", 1, "presHidden");
            Catalogue.Presentation("Image", 1, "presMisarioImage");
            Guid custom = Catalogue.Presentation("Custom", 300, "presExternal", "presHasCaption");
            Guid maker = Catalogue.Presentation("Maker", 300, "presManufacturer", "presHasInternalSound");
            Guid fav = Catalogue.Presentation("Fav", 300, "presIsFavorite", "presHasSound", "presHasAnnotation");
            Catalogue.Link("AquariumPresLibrary", libs[0], plain);
            Catalogue.Link("AquariumPresLibrary", libs[0], maker);
            Catalogue.Played(fav, 3);
            Catalogue.Played(custom, 45);
            Guid patient = Guid.NewGuid();
            Settings.Exec("INSERT INTO AquariumShares (presID, patID, shareIndex) VALUES (@p0, @p1, 0)", custom, patient);

            Assert.Equal(new[] { "Fav", "New", "Plain" }, Load(Resource.AllMisarioMedia));
            // Everything adds the custom (presExternal) and manufacturer presentations that All
            // Misario Media leaves out.
            Assert.Equal(new[] { "Custom", "Fav", "Maker", "New", "Plain" }, Load(Resource.Everything));
            Assert.Equal(new[] { "Maker" }, Load(Resource.Manufacturer));
            Assert.Equal(new[] { "Custom" }, Load(Resource.Custom));
            Assert.Equal(new[] { "New" }, Load(Resource.RecentlyAdded));
            Assert.Equal(new[] { "Hidden" }, Load(Resource.Hidden));
            Assert.Equal(new[] { "Custom" }, Load(Resource.HasCaption));
            Assert.Equal(new[] { "Fav", "Maker" }, Load(Resource.HasAudio));
            Assert.Equal(new[] { "Fav" }, Load(Resource.HasAnnotation));
            Assert.Equal(new[] { "Fav" }, Load(Resource.Favorites));
            // Custom has also been played, yet only Fav is expected in Recently Played.
            Assert.Equal(new[] { "Fav" }, Load(Resource.RecentlyPlayed));
            // Ortho (libs[0]) is linked to both Plain and Maker, yet only Plain is expected. A
            // manufacturer presentation is not shown through a database library link.
            Assert.Equal(new[] { "Plain" }, Load("Ortho"));
            // Custom's AquariumShares row belongs to one patient, so it is visible only while
            // PatientGUID is that patient.
            Assert.Empty(Load(Resource.SharedMedia));
            Presentation.PatientGUID = patient;
            try
            {
                Assert.Equal(new[] { "Custom" }, Load(Resource.SharedMedia));
            }
            finally
            {
                Presentation.PatientGUID = Guid.Empty;
            }

            string query;
            // An id that names no library gives false.
            Assert.False(dbAquariumPlaylists.GetLibraryScript(Guid.NewGuid().ToString(), true, out query));
            // The count comes formatted with a leading space and brackets, ready to be appended to
            // a name.
            Assert.Equal(" (1)", dbAquariumPlaylists.GetLibraryItemsCount(Resource.Favorites, "", true));
        }

        [Fact]
        public void DefaultLibraryIsSetReadAndClearedBySettingItAgain()
        {
            Settings.Reset(Catalogue.Tables);
            // -1 means no default library is set. Setting the index that is already stored clears
            // it again, and so does an index past the last library (99). After all these writes
            // there is still only one AQDefaultLib option row.
            Assert.Equal(-1, dbAquariumPlaylists.DefaultLibraryIndex);
            dbAquariumPlaylists.DefaultLibraryIndex = 7;
            Assert.Equal(7, dbAquariumPlaylists.DefaultLibraryIndex);
            // Index 7 is the Favorites library.
            Assert.Equal(Resource.Favorites, dbAquariumPlaylists.GetLibraryName(dbAquariumPlaylists.DefaultLibraryIndex));
            dbAquariumPlaylists.DefaultLibraryIndex = 7;
            Assert.Equal(-1, dbAquariumPlaylists.DefaultLibraryIndex);
            dbAquariumPlaylists.DefaultLibraryIndex = 12;
            Assert.Equal(12, dbAquariumPlaylists.DefaultLibraryIndex);
            dbAquariumPlaylists.DefaultLibraryIndex = 99;
            Assert.Equal(-1, dbAquariumPlaylists.DefaultLibraryIndex);
            Assert.Single(new dbApplicationOptions("WHERE aoKey = 'AQDefaultLib'", "").Rows);
        }
    }
}
