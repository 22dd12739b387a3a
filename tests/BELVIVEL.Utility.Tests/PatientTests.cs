/*
 * Checks that a patient record read from a text file in the working folder yields its names,
 * phones, notes, gender, birthdate, Norm value and numbered timepoints, and that a timepoint's
 * images come back from the database sorted by type as numbers. Each test first writes settings
 * through Settings.Write or Settings.Reset, because pfPatient and dbConnection take their folder
 * and database from that settings file. The file-based tests then write a .PF file with WritePF
 * before constructing pfPatient on that id and reading its properties.
 */
using System;
using System.IO;
using System.Linq;
using Imaging.SQL;
using Imaging.SQL.PF;
using Xunit;

namespace BELVIVEL.Utility.Tests
{
    public class PatientTests
    {
        /// <summary>
        /// The first line of a .PF file joins its fields with character code 1: id, last name,
        /// first name, birthdate, a number, then gender.
        /// </summary>
        private const char Sep = (char)1;

        /// <summary>
        /// Writes one line per argument to &lt;id&gt;.PF in the working folder and replaces any
        /// earlier file, so a test can rewrite the same id, as the birthdate loop does.
        /// </summary>
        private static void WritePF(string id, params string[] lines)
        {
            File.WriteAllLines(Path.Combine(Settings.Working, id + ".PF"), lines);
        }

        [Fact]
        public void APatientFileGivesNamesDetailsAndTimepointsByCode()
        {
            Settings.Write();
            // The expected layout is the header line, a timepoint count, numbered "n) description"
            // lines, and then a bracketed section of key=value lines that supplies the names,
            // phones and notes.
            WritePF("P100", "P100" + Sep + "Smith" + Sep + "Alexandra" + Sep + "07-15-82" + Sep + "2" + Sep + "F", "2", "1) Initial records", "3) Progress",
                "[Misario]", "LastName=Smith", "FirstName=Alexandra", "Phone1=555-0100", "Phone2=555-0199", "Notes=Allergic to latex");

            pfPatient patient = new pfPatient("P100");
            Assert.Equal(new[] { "Smith", "Alexandra", "555-0100", "555-0199", "Allergic to latex", "F" },
                new[] { patient.LastName, patient.FirstName, patient.Phone1, patient.Phone2, patient.Notes, patient.Gender });
            Assert.Equal(new DateTime(1982, 7, 15), patient.Birthdate);
            Assert.Equal(3, patient.Norm);
            Assert.Equal(2, patient.Timepoints.Count);
            // Timepoints are found by the number before ")", not by position: the file lists 1 and
            // 3, so index 3 gives "Progress" and index 2 gives null.
            Assert.Equal("Progress", patient.Timepoints.GetTimepointAtIndex(3).Description);
            Assert.Null(patient.Timepoints.GetTimepointAtIndex(2));

            // Rewriting the settings with cloaking on changes how the same file reads: each name
            // keeps its first three letters followed by an asterisk.
            Settings.Write(cloakPatientNames: true);
            pfPatient cloaked = new pfPatient("P100");
            Assert.Equal(new[] { "Smi*", "Ale*" }, new[] { cloaked.LastName, cloaked.FirstName });
        }

        [Fact]
        public void AFileWithoutTimepointsOrHeaderReadsAsTheCodeHandlesIt()
        {
            Settings.Write();
            // A count of 0 with no timepoint lines gives an empty collection, yet the header's
            // birthdate still parses with a four-digit year.
            WritePF("P101", "P101" + Sep + "Lee" + Sep + "Kim" + Sep + "01-02-2003" + Sep + "5" + Sep + "M", "0", "[Misario]", "LastName=Lee");
            pfPatient noTimepoints = new pfPatient("P101");
            Assert.Equal("Lee", noTimepoints.LastName);
            Assert.Empty(noTimepoints.Timepoints);
            Assert.Equal(new DateTime(2003, 1, 2), noTimepoints.Birthdate);
            Assert.Equal(0, noTimepoints.Norm);

            // Without the bracketed header, the key=value line is not read as a field, so LastName
            // stays null; the count of 1 with its line present still yields no timepoints.
            WritePF("P102", "P102" + Sep + "Roe" + Sep + "Jan" + Sep + "12-31-1999" + Sep + "9" + Sep + "M", "1", "1) Consult", "LastName=Roe");
            pfPatient noHeader = new pfPatient("P102");
            Assert.Null(noHeader.LastName);
            Assert.Empty(noHeader.Timepoints);
            Assert.Equal(new DateTime(1999, 12, 31), noHeader.Birthdate);

            // No P999 file exists; construction does not throw, and a lookup returns null.
            Assert.Null(new pfPatient("P999").Timepoints.GetTimepointAtIndex(0));
        }

        [Fact]
        public void ABirthdateThatIsNoDateIsLeftUnsetAndTheRestLoads()
        {
            Settings.Write();
            // A slash-separated date and an impossible day are both rejected; Birthdate keeps its
            // default while gender, Norm and the section fields still load.
            foreach (string birthdate in new[] { "07/15/1982", "02-30-1990" })
            {
                WritePF("P103", "P103" + Sep + "Poe" + Sep + "Ann" + Sep + birthdate + Sep + "1" + Sep + "F", "0", "[Misario]", "LastName=Poe");
                pfPatient patient = new pfPatient("P103");
                Assert.Equal(new object[] { default(DateTime), "F", 2, "Poe" }, new object[] { patient.Birthdate, patient.Gender, patient.Norm, patient.LastName });
            }
        }

        [Fact]
        public void ATimepointLoadsItsImagesInNumericTypeOrder()
        {
            // Only TimepointImages is emptied, so image rows from earlier runs cannot show up in
            // this timepoint.
            Settings.Reset("TimepointImages");
            Guid tp = Guid.NewGuid(), patient = Guid.NewGuid();
            // Types are stored as text and inserted out of order; string order would give "10",
            // "80", "9", but the expected order is 9, 10, 80.
            foreach (string type in new[] { "80", "9", "10" })
                Settings.Exec("INSERT INTO TimepointImages (tpiID, patID, tpID, tpiImageFile, tpiImageDate, tpiImageType) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                    Guid.NewGuid(), patient, tp, "img" + type + ".jpg", new DateTime(2020, 5, 1), type);
            // A row for another timepoint, with no patient or file, must not appear in this
            // timepoint's list.
            Settings.Exec("INSERT INTO TimepointImages (tpiID, tpID, tpiImageType) VALUES (@p0, @p1, '11')", Guid.NewGuid(), Guid.NewGuid());

            dbTimepoint timepoint = new dbTimepoint(tp, "1", "Initial", patient, new DateTime(2020, 5, 1));
            timepoint.LoadImages();
            Assert.Equal(new[] { "9", "10", "80" }, timepoint.Images.Select(i => i.ImageType));
            // The pair (8, 0) finds the same object as type "80", and (1, 1) finds nothing because
            // type "11" belongs only to the other timepoint's row.
            Assert.Same(timepoint.Images.GetImage("80"), timepoint.Images.GetImage(8, 0));
            Assert.Equal("img80.jpg", timepoint.Images.GetImage(8, 0).ImageFile);
            Assert.Equal(patient, ((dbTimepointImage)timepoint.Images.GetImage("9")).PatientGUID);
            Assert.Null(timepoint.Images.GetImage(1, 1));

            // A timepoint whose id is Guid.Empty loads no images.
            dbTimepoint unsaved = new dbTimepoint(Guid.Empty, "2", "", patient, DateTime.Now);
            unsaved.LoadImages();
            Assert.Empty(unsaved.Images);
        }
    }
}
