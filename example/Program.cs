// A short example of the library: run from this folder (Misario.ini here points it at the SQL
// Server stand-in), after the README's command that starts the stand-in.
using System;
using System.Data;
using System.Linq;
using BELVIVEL.Utility.Resources;
using Imaging.SQL;
using Imaging.Utility.Licensing;

class Program
{
    static void Main()
    {
        // A presentation in the catalogue, marked as a favorite.
        Guid presID = new Guid("e0000000-0000-0000-0000-000000000001");
        // One parameter collection serves both commands. The DELETE uses only @presID, and the
        // INSERT uses it plus the three values added next.
        dbConnection db = new dbConnection();
        dbQueryParameters parameters = new dbQueryParameters();
        parameters.Add("@presID", SqlDbType.UniqueIdentifier, presID);
        // Clearing any row left by an earlier run lets the example insert the same presID again.
        db.ExecuteCommand("DELETE FROM AquariumPresentation WHERE presID = @presID", parameters);
        parameters.Add("@name", SqlDbType.NVarChar, "Brushing with braces");
        parameters.Add("@keywords", SqlDbType.NVarChar, "hygiene brackets");
        parameters.Add("@file", SqlDbType.NVarChar, "brushing.mp4");
        db.ExecuteCommand("INSERT INTO AquariumPresentation (presID, presDescription, presKeywords, presFileName, presDateAdded, presIsFavorite) " +
            "VALUES (@presID, @name, @keywords, @file, GETDATE(), 1)", parameters);

        PlayList lists = new PlayList();
        // Removing an earlier "Example visit" lets AddPlaylist below create it anew.
        if (lists["Example visit"] != null)
            lists.DeletePlaylist(lists["Example visit"].ID);

        // The ortho, surgery and pedo libraries are rows of AquariumLibrary: unnamed while it has none.
        Console.WriteLine("Libraries:");
        // A fresh PlayList is read here, filtered to named internal libraries.
        foreach (dbAquariumPlaylist library in new PlayList().Where(l => l.IsInternalLibrary && l.Name != ""))
            Console.WriteLine("  " + library.FullName);

        lists = new PlayList();
        lists.AddPlaylist("Example visit", "Shown at the first visit", 0, true);
        // The example fills and prints whichever playlist GetDefaultPlaylist returns.
        dbAquariumPlaylist visit = PlayList.GetDefaultPlaylist();
        Console.WriteLine("Default playlist: " + visit.Name);

        // Favorites is a library name, so Load takes its library branch.
        AquariumPresentationList favorites = new AquariumPresentationList { PlaylistID = Resource.Favorites };
        favorites.Load();
        // Presentation.ID holds Guid.ToString(), so the comparison uses the same text form. First
        // throws if the favorite inserted above is not in the library.
        lists.AddPlaylistItem(visit.ID, favorites.Presentations.First(p => p.ID == presID.ToString()));
        // visit.ID is a GUID, so this Load reads the playlist's items in index order.
        AquariumPresentationList items = new AquariumPresentationList { PlaylistID = visit.ID };
        items.Load();
        Console.WriteLine(visit.FullName + ": " + string.Join(", ", items.Presentations.Select(p => p.Name + " (" + p.MediaFileName + ")")));

        AquariumDiagnosisList diagnoses = new AquariumDiagnosisList();
        Diagnosis crowding = new Diagnosis("", "Crowding", false);
        if (!diagnoses.Insert(crowding))
            Console.WriteLine("Diagnosis Crowding was already there");
        AquariumTreatmentList treatments = new AquariumTreatmentList();
        Treatment expander = new Treatment("", "Palatal expander", false);
        if (!treatments.Insert(expander))
            Console.WriteLine("Treatment Palatal expander was already there");

        // New lists with Search set are loaded, replacing the ones used for Insert.
        diagnoses = new AquariumDiagnosisList { Search = "CROWD" };
        diagnoses.Load();
        Console.WriteLine("Diagnoses found by \"CROWD\": " + string.Join(", ", diagnoses.Diagnoses.Select(d => d.Name)));
        treatments = new AquariumTreatmentList { Search = "expander" };
        treatments.Load();
        Console.WriteLine("Treatments found by \"expander\": " + string.Join(", ", treatments.Treatments.Select(t => t.Name)));

        Console.WriteLine("Aquarium surgery-only module licensed: " + LicenseManager.Get().IsEnabled("AQ_SurgeryOnly"));
    }
}
