using System.IO;
using System.Linq;
using Android.Graphics;
using Android.Widget;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs;
using nl.velnonix.kidsgeldwijs.main.fragments;
using Xunit;

namespace KidsGeldWijs.Tests
{
    public class ChoresTests : DeviceTest
    {
        /// <summary>
        /// The chore is written to the database directly, skipping the form. The reward is text
        /// with a decimal comma, which the detail screen shows as € 2,50, and ondertekend marks it
        /// as signed.
        /// </summary>
        private static Karwei SeedChore(Profiel kind, string wat, bool gedaan = false, string foto = null)
        {
            Karwei k = Logic.CreateNewKarwei();
            k.profielId = kind.Id;
            k.naam = kind.naam;
            k.wat = wat;
            k.metWie = "Mama";
            k._voorHoeveel = "2,50";
            k.foto = foto;
            k.ondertekend = true;
            k.karweiBereikt = gedaan;
            Logic.UpdateKarwei(k);
            return k;
        }

        /// <summary>
        /// Waits until the tab button is enabled before tapping it, then waits for a view that the
        /// opened tab shows.
        /// </summary>
        private void OpenTab(string button, string shows)
        {
            WaitFor(() => Run(() => Device.Find(button).Enabled));
            Device.Tap(button);
            WaitFor(() => Shows(shows));
        }

        /// <summary>
        /// Keeps the header and item text lines in screen order and cuts each from its first quote,
        /// then joins them with |. For example, a ChoreHeaderText line ending in "Nog te doen"
        /// becomes "Nog te doen" with its quotes.
        /// </summary>
        private string Chores() => string.Join("|", Screen().Split('\n').Where(l => l.StartsWith("TextView ChoreHeaderText") || l.StartsWith("TextView wishItemText")).Select(l => l.Substring(l.IndexOf('"'))));

        /// <summary>
        /// A field counts as marked when a background has been set on it.
        /// </summary>
        private bool Marked(string id) => Run(() => Device.Find(id).Background) != null;

        /// <summary>
        /// One horizontal stroke at height y, from x 10 through 100 to 200, ending with an up at
        /// the last point.
        /// </summary>
        private void Draw(string pad, float y)
        {
            Device.Touch(pad, "down", 10, y);
            Device.Touch(pad, "move", 100, y);
            Device.Touch(pad, "move", 200, y);
            Device.Touch(pad, "up", 200, y);
        }

        /// <summary>
        /// A pixel counts as ink when its red channel is below 128, so the blank background must be
        /// light.
        /// </summary>
        private static bool Ink(Bitmap b, int x, int y) => new Color(b.GetPixel(x, y)).R < 128;

        [Fact]
        public void TheChoresTabReplacesSavingsAndListsOpenAndDoneChoresUnderTheirHeaders()
        {
            Profiel tim = Seed("Tim", "1234", saldo: 7.5);
            StartLoggedIn(tim);

            OpenTab("button_chores", "newKarweiButton");
            // A balance of 7.5 is shown with a decimal comma and the word euro.
            Assert.Equal("7,50 euro", Text("karweiPocketMoney"));
            Assert.Equal("Je hebt op dit moment geen klusjes.", Text("empty"));
            Assert.False(Shows("tekst_gesloten_envelop"));
            // The chores fragment takes the place of the savings one in the same container.
            Assert.IsType<ChoreOverviewFragment>(Run(() => Device.CurrentActivity.FragmentManager.FindFragmentById(Resource.Id.savingsFragment)));

            // Switching back brings the envelope again and hides the new-chore button.
            OpenTab("button_savings", "tekst_gesloten_envelop");
            Assert.False(Shows("newKarweiButton"));

            SeedChore(tim, "Afwassen", gedaan: true);
            SeedChore(tim, "Stofzuigen");
            OpenTab("button_chores", "taakLijstView");
            // Open chores come under "Nog te doen" first and done ones under "Gedaan", each shown
            // as wat plus "voor" plus metWie.
            Assert.Equal("\"Nog te doen\"|\"Stofzuigen voor Mama\"|\"Gedaan\"|\"Afwassen voor Mama\"", Chores());
            Assert.False(Shows("empty"));
        }

        [Fact]
        public void AMissingFieldOrARewardOutOfRangeIsMarkedAndSavesNothing()
        {
            Profiel tim = Seed("Tim", "1234");
            StartLoggedIn(tim);
            OpenTab("button_chores", "newKarweiButton");
            Device.Tap("newKarweiButton");
            WaitFor(() => Shows("choreDesc"));

            // With every field empty, the popup names the description first.
            Device.Tap("choreButton");
            Assert.Contains("popup_desc \"Wat voor klusje ga je doen?\"", Screen());
            Assert.True(Marked("choreDesc"));

            Device.Type("choreDesc", "Afwassen");
            Device.Tap("choreButton");
            Assert.Contains("popup_desc \"Voor wie doe je het klusje?\"", Screen());
            // Once the description is filled, its mark is cleared and the next missing field is
            // marked.
            Assert.False(Marked("choreDesc"));
            Assert.True(Marked("choreForWho"));

            Device.Type("choreForWho", "Mama");
            Device.Tap("choreButton");
            Assert.Contains("popup_desc \"Hoeveel verdien je met dit klusje?\"", Screen());
            Assert.True(Marked("choreDuckats") && Marked("choreCents"));

            Device.Type("choreDuckats", "100");
            Device.Type("choreCents", "1");
            Device.Tap("choreButton");
            // 100 euros and 1 cent is over the limit, so the signing overlay stays closed.
            Assert.Contains("popup_desc \"Een klusje levert niet meer dan € 100 op.\"", Screen());
            Assert.False(Shows("saveAutographImageButton"));

            // Exactly 100 is allowed: the signing overlay opens, and still nothing is saved.
            Device.Type("choreCents", "");
            Device.Tap("choreButton");
            WaitFor(() => Shows("saveAutographImageButton"));
            // An amount of 100 is shown as € 100,00 in the sentence to be signed.
            Assert.Equal("Ik, Tim, spreek met Mama af: Afwassen voor € 100,00.", Text("choreDescription"));
            // Nothing reaches the database until both have signed.
            Assert.Empty(Logic.GetKarweien(tim.Id));
        }

        [Fact]
        public void BothSignAndTheChoreIsSavedWithItsSignatures()
        {
            Profiel tim = Seed("Tim", "1234");
            StartLoggedIn(tim);
            OpenTab("button_chores", "newKarweiButton");
            Device.Tap("newKarweiButton");
            WaitFor(() => Shows("choreDesc"));
            Assert.True(Shows("photoButton") && Shows("browseImageButton") && Shows("browseGalleryImageButton"));
            Device.Type("choreDesc", "Afwassen");
            Device.Type("choreForWho", "Mama");
            Device.Type("choreDuckats", "3");
            Device.Type("choreCents", "5");
            Device.Tap("choreButton");
            WaitFor(() => Shows("autograph1SignatureView"));
            Assert.Equal("Handtekening van Tim", Text("signatureDescriptionOneTextView"));
            Assert.Equal("Handtekening van Mama", Text("signatureDescriptionTwoTextView"));

            // The strokes lie at different heights on the two pads, so each bitmap can be checked
            // for ink at one height and for blank at the other.
            Draw("autograph1SignatureView", 20);
            Draw("autograph2SignatureView", 100);
            Device.Tap("saveAutographImageButton");
            WaitFor(() => Shows("taakLijstView"));

            Assert.False(Shows("choreDesc"));
            Assert.Equal("\"Nog te doen\"|\"Afwassen voor Mama\"", Chores());
            Karwei k = Logic.GetKarweien(tim.Id).Single();
            // 3 euros and 5 cents are stored as "3,05", and the name comes from the profile that
            // is logged in.
            Assert.Equal(("Afwassen", "Mama", "3,05", "Tim", true, false), (k.wat, k.metWie, k._voorHoeveel, k.naam, k.ondertekend, k.karweiBereikt));
            Assert.Null(k.foto);
            // Each stroke is drawn through every point of its moves, the last one too.
            Bitmap one = BitmapFactory.DecodeFile(k.eigenHandtekening);
            Bitmap two = BitmapFactory.DecodeFile(k.metWieHandtekening);
            // x 55 lies between the first two points, 10 and 100, and x 150 lies between 100 and
            // 200.
            Assert.True(Ink(one, 55, 20) && Ink(one, 150, 20) && !Ink(one, 150, 100));
            Assert.True(Ink(two, 55, 100) && Ink(two, 150, 100) && !Ink(two, 150, 20));
        }

        [Fact]
        public void DoneChoreIsPaidAndReportedAndADeletedOneTakesItsFiles()
        {
            Profiel mama = Seed("Mama", "2222", ouder: true);
            Profiel tim = Seed("Tim", "1234", saldo: 10);
            // The chore's pictures share this base path. The detail screen and the delete use the
            // four files named from it.
            string foto = System.IO.Path.Combine(Home, "20260101120000");
            string[] files = { foto + "_regular.png", foto + "_border_normal.png", foto + "_signature1.png", foto + "_signature2.png" };
            foreach (string f in files)
            {
                using (var s = File.Create(f))
                {
                    Bitmap.CreateBitmap(20, 20, Bitmap.Config.Argb8888).Compress(Bitmap.CompressFormat.Png, 90, s);
                }
            }
            Karwei k = SeedChore(tim, "Afwassen", foto: foto);
            k.eigenHandtekening = files[2];
            k.metWieHandtekening = files[3];
            Logic.UpdateKarwei(k);
            StartLoggedIn(tim);
            OpenTab("button_chores", "taakLijstView");

            // Item 0 is the "Nog te doen" header, so 1 is the first open chore.
            Device.Item("taakLijstView", 1);
            WaitFor(() => Shows("wantedChore"));
            Assert.Equal("Ik, Tim, heb met Mama afgesproken: Afwassen voor € 2,50.", Text("wantedChore"));
            Assert.Equal("Getekend door Tim", Text("proud"));
            Assert.Equal("Getekend door Mama", Text("IdidItWith"));
            string screen = Screen();
            // The detail shows the bordered picture, not the regular one.
            Assert.Contains("choreImage image=20260101120000_border_normal.png", screen);
            Assert.Contains("autographOne image=20260101120000_signature1.png", screen);
            Assert.Contains("autographTwo image=20260101120000_signature2.png", screen);

            Device.Tap("KarweiBereikt");
            WaitFor(() => Shows("disallow"));
            // 2,50 comes from the seeded reward text.
            Assert.Equal("€ 2,50 gaat in je spaarpot.", Text("addedPocketMoneyText"));
            // Its cross and Back return to the chore.
            Device.Tap("deleteChore");
            WaitFor(() => Shows("wantedChore"));
            Device.Tap("KarweiBereikt");
            Device.Back();
            WaitFor(() => Shows("wantedChore"));
            Device.Tap("KarweiBereikt");
            Device.Tap("disallow");
            WaitFor(() => !Shows("wantedChore"));

            // Paid once, although the confirmation was opened three times: 10 + 2.5 = 12.5.
            Assert.Equal(12.5, Logic.GetProfiel(tim.Id).spaarpotTotaleWaarde);
            Assert.Equal("12,50 euro", Text("karweiPocketMoney"));
            Assert.Equal(1, Count("sound: wissel"));
            Assert.Equal("\"Gedaan\"|\"Afwassen voor Mama\"", Chores());
            Assert.True(Logic.GetKarweien(tim.Id).Single().karweiBereikt);
            // The parent gets an unread message about the child's chore.
            Assert.Equal("Tim heeft een klusje voor Mama gedaan.", Logic.GetBerichtenOngelezen(10, mama.Id).Single().bericht);

            // The only chore is now under "Gedaan", whose header is item 0.
            Device.Item("taakLijstView", 1);
            WaitFor(() => Shows("deleteChore"));
            // A done chore has no button to mark it done, only the delete cross.
            Assert.False(Shows("KarweiBereikt"));
            Device.Tap("deleteChore");
            WaitFor(() => !Shows("wantedChore"));

            Assert.Empty(Logic.GetKarweien(tim.Id));
            // All four files go, the regular picture too, though the detail never showed it.
            Assert.DoesNotContain(files, File.Exists);
            // With no chores there are no headers either, so nothing is left.
            Assert.Equal("", Chores());
        }

        [Fact]
        public void TheExplanationFitsAChildOrAParent()
        {
            Profiel tim = Seed("Tim", "1234");
            StartLoggedIn(tim);
            OpenTab("button_explanation", "rlOverlayBackground");
            Assert.Contains("TextView \"Met klusjes verdien je extra geld.", Screen());

            // The personal folder is not emptied between runs here, so Tim's profile is still
            // present when the parent logs in.
            Device.Quit();
            StartLoggedIn(Seed("Mama", "2222", ouder: true));
            OpenTab("button_explanation", "rlOverlayBackground");
            // The parent's text addresses them formally and speaks of their child.
            Assert.Contains("TextView \"Met klusjes verdient uw kind extra zakgeld.", Screen());
        }

        [Fact]
        public void TenOpenChoresAreTheLimitAlsoAfterADoneOneIsDeleted()
        {
            Profiel tim = Seed("Tim", "1234");
            for (int i = 0; i < 10; i++)
            {
                // Ten open chores, plus one done chore below.
                SeedChore(tim, "Klus " + i);
            }
            SeedChore(tim, "Afwassen", gedaan: true);
            StartLoggedIn(tim);
            OpenTab("button_chores", "taakLijstView");

            // Header 0, open chores 1 to 10, the "Gedaan" header 11, and the done chore 12.
            // Deleting it still leaves ten open chores.
            Device.Item("taakLijstView", 12);
            WaitFor(() => Shows("deleteChore"));
            Device.Tap("deleteChore");
            WaitFor(() => !Shows("deleteChore"));

            Device.Tap("newKarweiButton");
            // No view appears to wait for, only the popup, so a fixed wait is used instead.
            Device.Wait(300);
            // The limit counts open chores, so deleting the done one freed no place.
            Assert.Contains("popup_desc \"Je hebt al tien klusjes. Maak eerst een klusje af.\"", Screen());
            Assert.False(Shows("choreDesc"));

            // One open chore fewer, and the form opens.
            Device.Item("taakLijstView", 1);
            WaitFor(() => Shows("deleteChore"));
            Device.Tap("deleteChore");
            WaitFor(() => !Shows("deleteChore"));
            Device.Tap("newKarweiButton");
            WaitFor(() => Shows("choreDesc"));
        }
    }
}
