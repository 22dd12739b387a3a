/*
 * Tests the saved-search list and the email template table against their own tables, each emptied
 * first. SearchList records a search text once and counts repeats, filters by a prefix without
 * regard to case, and removes entries without regard to case. dbAquariumSearches and
 * dbAquariumEmails are row wrappers whose Insert, Update and Delete write to the table; their
 * two-string constructor takes a WHERE clause first and loads the matching rows.
 */
using System;
using System.Linq;
using Imaging.SQL;
using Xunit;

namespace BELVIVEL.Utility.Tests
{
    public class SearchAndEmailTests
    {
        [Fact]
        public void SearchListCountsRepeatsFiltersByPrefixAndRemoves()
        {
            Settings.Reset("AquariumSearches");
            SearchList searches = new SearchList();
            // An empty search text is refused.
            Assert.False(searches.AddSearchString(""));
            Assert.True(searches.AddSearchString("Braces"));
            // Adding an existing text succeeds and raises its count to 2 rather than adding a
            // second row.
            Assert.True(searches.AddSearchString("Braces"));
            Assert.True(searches.AddSearchString("Bridge"));
            Assert.True(searches.AddSearchString("Crown"));

            SearchList filtered = new SearchList("br");
            // The prefix "br" matches both B-r entries without regard to case; the assertion sorts
            // the results, so list order does not matter here.
            Assert.Equal(new[] { "Braces", "Bridge" }, filtered.Select(s => s.SearchText).OrderBy(s => s));
            Assert.Equal(2, filtered["Braces"].SearchCount);
            Assert.Null(filtered["Crown"]);
            // Setting Filter reapplies the prefix to the same list.
            filtered.Filter = "CR";
            Assert.Equal("Crown", filtered.Single().SearchText);

            // Removal ignores case, leaving two texts when the list is loaded with an empty
            // filter.
            Assert.True(searches.RemoveSearchString("bridge"));
            Assert.Equal(2, new SearchList("").Count);
        }

        [Fact]
        public void SearchesUpdateToTheTopAndDelete()
        {
            Settings.Reset("AquariumSearches");
            dbAquariumSearches table = new dbAquariumSearches();
            Assert.False(table.Insert(new dbAquariumSearch("", "", "", 1)));
            Assert.True(table.Insert(new dbAquariumSearch("", "first", "Implant", 1)));
            Assert.True(table.Insert(new dbAquariumSearch("", "second", "Veneer", 1)));
            // Back-dating both rows ensures that the row touched by Update is the newest and loads
            // first.
            Settings.Exec("UPDATE AquariumSearches SET searchDate = @p0", DateTime.Now.AddDays(-1));

            dbAquariumSearches loaded = new dbAquariumSearches("", "");
            Assert.Equal(new[] { "Implant", "Veneer" }, loaded.Rows.Select(r => r.SearchText));
            Assert.True(loaded.Update(1, new dbAquariumSearch("", "second", "Veneers", 3)));
            // Update also moves the cached row to the front of Rows.
            Assert.Equal("Veneers", loaded.Rows[0].SearchText);
            Assert.Equal(new[] { "Veneers", "Implant" }, new dbAquariumSearches("", "").Rows.Select(r => r.SearchText));

            // Delete by text ignores case; DeleteAll returns false on an empty table and true once
            // a row exists.
            Assert.True(loaded.Delete("implant"));
            Assert.True(loaded.Delete(0));
            Assert.False(loaded.DeleteAll());
            table.Insert(new dbAquariumSearch("", "", "Crown", 1));
            Assert.True(table.DeleteAll());
        }

        [Fact]
        public void EmailTemplatesInsertLoadInDescriptionOrderUpdateAndDelete()
        {
            Settings.Reset("AquariumEmail");
            dbAquariumEmails emails = new dbAquariumEmails();
            Assert.True(emails.Insert(new dbAquariumEmail("", "Welcome", "Dear patient,", "Regards", "Your visit")));
            Assert.True(emails.Insert(new dbAquariumEmail("", "After care", "Hello,", "Bye", "It's done")));

            dbAquariumEmails loaded = new dbAquariumEmails("", "");
            // Rows load in description order, not insertion order.
            Assert.Equal(new[] { "After care", "Welcome" }, loaded.Rows.Select(r => r.Description));
            Assert.Equal("It's done", loaded.Rows[0].Subject);
            Assert.True(loaded.Update(1, new dbAquariumEmail("", "Welcome", "Dear Ann,", "Regards", "First visit")));
            Assert.Equal("Dear Ann,", new dbAquariumEmails("WHERE emailDescription = 'Welcome'", "").Rows.Single().Header);
            // Index 2 is past the two loaded rows, so Update fails.
            Assert.False(loaded.Update(2, new dbAquariumEmail()));

            Assert.True(loaded.Delete(0));
            Assert.True(loaded.Delete(emails.Rows[0].ID));
            // A second delete of the same id fails.
            Assert.False(loaded.Delete(emails.Rows[0].ID));
            Assert.Empty(new dbAquariumEmails("", "").Rows);
            // A filter on an unknown column leaves Rows empty instead of throwing.
            Assert.Empty(new dbAquariumEmails("WHERE emailNoSuchColumn = 1", "").Rows);
        }
    }
}
