/*
 * Two xUnit tests check AquariumTreatmentList against a database that
 * Settings.Reset(Catalogue.Tables) rebuilds at the start of each test. The expected arrays show
 * that a loaded list puts Resource.All first and then the treatment names in ascending order. When
 * no treatments remain, the list is empty and has no Resource.All entry either. The first test
 * covers insert, duplicate rejection, update and delete, and the second seeds diagnoses, links and
 * presentations to test each filter property.
 */
using System;
using System.Linq;
using BELVIVEL.Utility.Resources;
using Imaging.SQL;
using Xunit;

namespace BELVIVEL.Utility.Tests
{
    public class TreatmentTests
    {
        /// <summary>
        /// Load runs before Treatments is read, so each assertion sees every write made before it.
        /// </summary>
        private static string[] Names(AquariumTreatmentList list)
        {
            list.Load();
            return list.Treatments.Select(t => t.Name).ToArray();
        }

        [Fact]
        public void InsertLoadUpdateAndDeleteInNameOrder()
        {
            Settings.Reset(Catalogue.Tables);
            AquariumTreatmentList list = new AquariumTreatmentList();
            Treatment retainer = new Treatment("", "Retainer", false), braces = new Treatment("", "Braces", true);
            Assert.True(list.Insert(retainer));
            Assert.True(list.Insert(braces));
            // A name that differs only in case counts as a duplicate: the insert returns false and
            // copies the existing row's ID into the new object.
            Treatment again = new Treatment("", "BRACES", false);
            Assert.False(list.Insert(again));
            Assert.Equal(braces.ID, again.ID);
            // A treatment with an empty name is rejected.
            Assert.False(list.Insert(new Treatment("", "", false)));

            AquariumTreatmentList all = new AquariumTreatmentList();
            Assert.Equal(new[] { Resource.All, "Braces", "Retainer" }, Names(all));
            // Index 1 is Braces because index 0 is Resource.All, and its external flag survived
            // the round trip.
            Assert.True(all.Treatments[1].IsExternal);
            Assert.Equal(new[] { Resource.All, "Retainer" }, Names(new AquariumTreatmentList { TreatmentID = retainer.ID }));

            // Update and Delete take positions in this list as it was loaded: 0 is All, 1 is
            // Braces and 2 is Retainer, which becomes Aligners.
            Assert.True(all.Update(2, new Treatment("", "Aligners", false)));
            Assert.Equal(new[] { Resource.All, "Aligners", "Braces" }, Names(new AquariumTreatmentList()));
            Assert.True(all.Delete(1));
            // The list was not reloaded, so the renamed row is removed here by its ID.
            Assert.True(all.Delete(retainer.ID));
            Assert.Empty(Names(new AquariumTreatmentList()));
        }

        [Fact]
        public void FilterByDiagnosisNameSearchAndLibrary()
        {
            Settings.Reset(Catalogue.Tables);
            Guid crowding = Guid.NewGuid(), spacing = Guid.NewGuid();
            Settings.Exec("INSERT INTO AquariumDiagnosis (diagID, diagName) VALUES (@p0, 'Crowding'), (@p1, 'Spacing')", crowding, spacing);
            AquariumTreatmentList list = new AquariumTreatmentList();
            Treatment expander = new Treatment("", "Expander", false), elastics = new Treatment("", "Elastics", false), bonding = new Treatment("", "Bonding", false);
            list.Insert(expander);
            list.Insert(elastics);
            list.Insert(bonding);
            // Crowding is linked to Expander, and Spacing to Elastics and Bonding.
            Catalogue.Link("AquariumDiagTreatment", crowding, new Guid(expander.ID));
            Catalogue.Link("AquariumDiagTreatment", spacing, new Guid(elastics.ID));
            Catalogue.Link("AquariumDiagTreatment", spacing, new Guid(bonding.ID));
            Guid played = Catalogue.Presentation("Elastic wear");
            Guid other = Catalogue.Presentation("Bonding day");
            Catalogue.Link("AquariumTreatPresentation", new Guid(elastics.ID), played);
            Catalogue.Link("AquariumTreatPresentation", new Guid(bonding.ID), other);
            Catalogue.Link("AquariumDiagPresentation", spacing, played);
            Catalogue.Link("AquariumDiagPresentation", spacing, other);
            // Only the Elastic wear presentation is marked as played, so RecentlyPlayed keeps
            // Elastics and drops Bonding.
            Catalogue.Played(played, 1);

            Assert.Equal(new[] { Resource.All, "Bonding", "Elastics", "Expander" }, Names(new AquariumTreatmentList { Filter = Resource.All }));
            // The filter matches the diagnosis name regardless of case.
            Assert.Equal(new[] { Resource.All, "Bonding", "Elastics" }, Names(new AquariumTreatmentList { Filter = "spacing" }));
            Assert.Equal(new[] { Resource.All, "Elastics" }, Names(new AquariumTreatmentList { Search = "ELAST" }));
            // Search also matches diagnosis names, so "crowd" finds Expander through Crowding.
            Assert.Equal(new[] { Resource.All, "Expander" }, Names(new AquariumTreatmentList { Search = "crowd" }));
            Assert.Equal(new[] { Resource.All, "Elastics" }, Names(new AquariumTreatmentList { PlaylistID = Resource.RecentlyPlayed, Filter = "Spacing" }));
            Assert.Equal(new[] { Resource.All, "Bonding", "Elastics" }, Names(new AquariumTreatmentList { PlaylistID = Resource.Everything, Filter = "Spacing" }));
            Assert.Equal(new[] { Resource.All, "Bonding" }, Names(new AquariumTreatmentList { PresentationID = other.ToString() }));
            Assert.Equal(new[] { Resource.All, "Bonding", "Elastics" }, Names(new AquariumTreatmentList { DiagnosisID = spacing.ToString() }));
        }
    }
}
