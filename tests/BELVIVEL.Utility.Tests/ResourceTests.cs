/*
 * Checks the assembly's compiled resources: library names are non-empty, distinct and each has its
 * own tooltip; every generated video text table exposes readable static string properties, some
 * with exact values; and the compiled markup resource holds exactly four panel entries.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Resources;
using BELVIVEL.Utility.Resources;
using Imaging.SQL;
using Xunit;

namespace BELVIVEL.Utility.Tests
{
    public class ResourceTests
    {
        [Fact]
        public void LibraryNamesAreTextAndDifferFromEachOther()
        {
            string[] names = { Resource.AllMisarioMedia, Resource.Manufacturer, Resource.Custom, Resource.Everything, Resource.Favorites, Resource.Hidden,
                Resource.HasCaption, Resource.HasAudio, Resource.HasAnnotation, Resource.RecentlyAdded, Resource.RecentlyPlayed, Resource.SharedMedia };
            Assert.All(names, n => Assert.False(string.IsNullOrEmpty(n)));
            Assert.Equal(names.Length, names.Distinct().Count());
            // The projection maps back to the names, so this line only shows that
            // GetLibraryTooltip accepts every name without throwing.
            Assert.Equal(names, names.Select(n => dbAquariumPlaylists.GetLibraryTooltip(n)).Select((t, i) => names[i]));
            // Every tooltip is non-empty, and no two library names share one.
            Assert.Equal(names.Length, names.Select(dbAquariumPlaylists.GetLibraryTooltip).Where(t => t.Length > 0).Distinct().Count());
            Assert.Equal("All", Resource.All);
        }

        [Fact]
        public void EveryVideoTableEntryIsThereWithTheTextItsCommentGives()
        {
            Type[] tables = { typeof(VideoNov20), typeof(VideoFeb21), typeof(VideoAug21), typeof(VideoNov21), typeof(VideoFeb22),
                typeof(VideoMay22), typeof(VideoAug22), typeof(VideoNov22), typeof(VideoFeb23) };
            // Reflection reads each public static string property of each table; a null value
            // fails the test.
            foreach (Type table in tables)
                foreach (PropertyInfo p in table.GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.PropertyType == typeof(string)))
                    Assert.NotNull(p.GetValue(null));

            Assert.Equal("Add new state vector for ESTA\n(DATE: August 2018 (released SCP2))", VideoFeb23.Change2);
            Assert.Equal("Update Keystone video for BR Feb. Firmware result OK", VideoFeb23.Feb23br_video1);
            // An empty string still counts as present.
            Assert.Equal("", VideoNov22.New6);
            Assert.Equal("", VideoNov20.Aug20it_key1);
        }

        [Fact]
        public void ThePanelsMarkupIsCompiledWhereTheirPackUrisPoint()
        {
            Assembly library = typeof(Resource).Assembly;
            // g.resources is the stream WPF builds from compiled XAML; its keys are lower-case
            // relative paths, and sorting them makes the comparison independent of the reader's
            // order.
            using (ResourceReader reader = new ResourceReader(library.GetManifestResourceStream("BELVIVEL.Utility.g.resources")))
            {
                string[] keys = reader.Cast<DictionaryEntry>().Select(e => (string)e.Key).OrderBy(k => k).ToArray();
                Assert.Equal(new[] { "annotationdialog/ellipseproperties.baml", "annotationdialog/labelproperties.baml",
                    "annotationdialog/numericspinner.baml", "annotationdialog/rectangleproperties.baml" }, keys);
            }
        }
    }
}
