/*
 * Tests the child's message list and its unread badge, the banknote check screen, and the
 * bills.json asset set. Messages are created directly through Logic with Send, then read back on
 * the screen and through Logic counts. The note tests rely on the app ignoring taps while a note
 * is laid out. TapTogether puts two taps in one UI-thread turn, and TapUntil repeats a tap until
 * the app takes it. Holder and Zoom read the preview container's children and scale on the UI
 * thread, so fades and zooms can be polled.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Views;
using Jeugdsparen_Common;
using Newtonsoft.Json.Linq;
using Xunit;

namespace KidsGeldWijs.Tests
{
    public class MessagesBillcheckTests : DeviceTest
    {
        /// <summary>
        /// Builds a message for one profile and stores it through UpdateBericht. The tests pass
        /// melden as true only while the app is running, when they expect the badge to update.
        /// </summary>
        private static Bericht Send(Profiel aan, string tekst, DateTime verzonden, string plaatje = null, bool gelezen = false, bool melden = false)
        {
            Bericht b = Logic.CreateBericht();
            b.profielId = aan.Id;
            b.bericht = tekst;
            b.verzondenDatum = verzonden;
            b.plaatje = plaatje;
            b.gelezen = gelezen;
            Logic.UpdateBericht(b, melden);
            return b;
        }

        /// <summary>
        /// Formats with the Dutch short-date pattern, the form the test expects the list's
        /// timestamps to have.
        /// </summary>
        private static string Datum(DateTime d) => d.ToString("d", new CultureInfo("nl-NL"));

        /// <summary>A finger pressed and lifted at view coordinates of the view with this id.</summary>
        private void Press(string id, float x, float y)
        {
            // Down and up at the same point with no move, so the tap lands at a chosen spot rather
            // than at the view's centre.
            Device.Touch(id, "down", x, y);
            Device.Touch(id, "up", x, y);
        }

        /// <summary>
        /// Per the screen dumps, child 0 is the note image, and the next children are its overlays
        /// or the key button.
        /// </summary>
        private View Holder(int child) => Run(() => ((ViewGroup)Device.Find("layover_holder")).GetChildAt(child));

        /// <summary>
        /// The horizontal scale serves as the zoom level: 1 normally and 1.5 on a feature.
        /// </summary>
        private float Zoom() => Run(() => Device.Find("layover_holder").ScaleX);

        private void OpenBillcheck()
        {
            StartLoggedIn(Seed("Tim", "1234"));
            Device.Tap("button_billcheck");
            // The flip button appearing means the check screen has been laid out.
            WaitFor(() => Shows("bill_flip"));
        }

        /// <summary>The note's side laid out in the preview.</summary>
        private bool Side(string png) => Screen().Contains("layover_holder\nImageView image=bills/5euro/" + png);

        /// <summary>
        /// Two quick taps in one turn of the UI thread, so the second comes while the first one's
        /// note is laid out, however busy the machine is.
        /// </summary>
        private void TapTogether(View first, View second) => Run(() =>
        {
            // Both views get down and up inside one Run, so no other UI work runs between the two
            // taps.
            foreach (View v in new[] { first, second })
            {
                v.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, 1, 1, 0, 0));
                v.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, 1, 1, 0, 0));
            }
            // The value is returned only because Run needs a result.
            return 0;
        });

        /// <summary>Taps, again while a note's layout still blocks taps, until the app has taken one.</summary>
        private void TapUntil(Action tap, Func<bool> taken) => WaitFor(() =>
        {
            // A tap swallowed while a layout blocks input is simply repeated on the next poll.
            tap();
            return taken();
        });

        [Fact]
        public void MessagesOpenNewestFirstWithPictureAndDateAndClearTheBadge()
        {
            Profiel tim = Seed("Tim", "1234");
            Profiel eva = Seed("Eva", "4321");
            string foto = Path.Combine(Home, "mama");
            // The message stores the path without the suffix, and the test expects the app to show
            // the file with "_border_normal.png" added.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Resources", "drawable", "avatar_1.png"), foto + "_border_normal.png");
            DateTime welkom = DateTime.Now.AddDays(-3);
            DateTime storting = DateTime.Now.AddDays(-1);
            DateTime oud = DateTime.Now.AddDays(-10);
            // Tim has two unread messages and one read one; Eva has one unread, which must not
            // reach Tim's badge.
            Send(tim, "Welkom Tim!", welkom, foto);
            Send(tim, "Er is geld gestort.", storting);
            Send(tim, "Oud bericht", oud, gelezen: true);
            Send(eva, "Welkom Eva!", welkom);

            StartLoggedIn(tim);
            Assert.Equal("2", Text("number_of_messages"));
            // The footer is switched on once the savings screen has settled.
            WaitFor(() => Run(() => Device.Find("button_messages").Enabled));

            Device.Tap("button_messages");

            // The expected order runs from newest to oldest (1, 3, then 10 days ago). Messages
            // without a picture show iconPig.
            Assert.Contains("messages_header_text \"Berichten\"\nLinearLayout messages_list_view\nLinearLayout\n"
                + "ImageView picture image=iconPig\nLinearLayout\nTextView message \"Er is geld gestort.\"\nTextView timeStamp \"" + Datum(storting) + "\"\nLinearLayout\n"
                + "ImageView picture image=mama_border_normal.png\nLinearLayout\nTextView message \"Welkom Tim!\"\nTextView timeStamp \"" + Datum(welkom) + "\"\nLinearLayout\n"
                + "ImageView picture image=iconPig\nLinearLayout\nTextView message \"Oud bericht\"\nTextView timeStamp \"" + Datum(oud) + "\"", Screen());
            Assert.False(Shows("RelativeLayoutNewMessagesCounter"));
            // Opening the list marks only Tim's messages read, so Eva keeps her one.
            Assert.Equal(0, Logic.GetBerichtenAantalOngelezen(tim.Id));
            Assert.Equal(1, Logic.GetBerichtenAantalOngelezen(eva.Id));

            Device.Tap("rlOverlayBackground");
            Assert.False(Shows("messages_list_view"));
        }

        [Fact]
        public void TheBadgeCountsOnlyTheProfilesUnreadMessagesAsTheyArrive()
        {
            Profiel tim = Seed("Tim", "1234");
            Profiel eva = Seed("Eva", "4321");
            StartLoggedIn(tim);
            Assert.False(Shows("RelativeLayoutNewMessagesCounter"));

            // Sent on the UI thread with melden set, so the open savings screen updates its badge
            // at once.
            Run(() => Send(tim, "Klusje goedgekeurd", DateTime.Now, melden: true));
            Assert.Equal("1", Text("number_of_messages"));
            Run(() => Send(eva, "Welkom Eva!", DateTime.Now, melden: true));
            Run(() => Send(tim, "Spaardoel gehaald", DateTime.Now, melden: true));
            // Eva's message between the two leaves Tim's count at 2.
            Assert.Equal("2", Text("number_of_messages"));
        }

        [Fact]
        public void BillcheckShowsTheNotesInTheirRowsAndTheTappedOneWithItsOtherSide()
        {
            OpenBillcheck();
            string screen = Screen();
            Assert.Contains("bill_title \"Nieuw - 5 euro\"\nRelativeLayout layover_holder\nImageView image=bills/5euro/front.png\n", screen);
            // The shown note's thumbnail has the bill_active background; the 10 euro note sits in
            // the old row.
            Assert.Contains("LinearLayout new_bills\nImageButton image=bills/5euro/thumb.png bg=bill_active\nLinearLayout old_bills\nImageButton image=bills/10euro/thumb.png\n", screen);

            // Thumbnails ignore taps while a note is laid out: of two quick taps, the first counts.
            View[] thumbs = Run(() => new[] { "old_bills", "new_bills" }.Select(row => ((ViewGroup)Device.Find(row)).GetChildAt(0)).ToArray());
            // thumbs[0] is the 10 euro note and thumbs[1] the 5 euro note. Only the first tap
            // counts, so the title ends at 10 euro; if the second tap counted, it would read 5
            // euro.
            TapUntil(() => TapTogether(thumbs[0], thumbs[1]), () => Text("bill_title") == "Nieuw - 10 euro");
            Assert.Contains("layover_holder\nImageView image=bills/10euro/front.png\nButton \"\" bg=key\nImageButton bill_flip", Screen());
            // Pressing the new row at (80, 50) hits its first thumbnail, the 5 euro note.
            TapUntil(() => Press("new_bills", 80, 50), () => Text("bill_title") == "Nieuw - 5 euro");

            // A second tap on flip while the first is being laid out is ignored.
            View flip = Run(() => Device.Find("bill_flip"));
            // Two flips in one turn must show the back; if both counted, the front would be back.
            TapUntil(() => TapTogether(flip, flip), () => Side("back.png"));
            // The back carries two hologram frames, the second transparent at rest.
            Assert.Contains("layover_holder\nImageView image=bills/5euro/back.png\nImageView image=bills/5euro/hologram_1.png\nImageView image=bills/5euro/hologram_2.png transparent\nButton \"\" bg=key\nImageButton bill_flip", Screen());
            TapUntil(() => Device.Tap("bill_flip"), () => Side("front.png"));
            Assert.Contains("layover_holder\nImageView image=bills/5euro/front.png\nImageView image=bills/5euro/watermark.png transparent\nButton \"\" bg=key\nImageButton bill_flip", Screen());
        }

        [Fact]
        public void AMarkerZoomsToItsFeatureWhereTiltingFadesTheWatermarkAndStepsTheHologram()
        {
            OpenBillcheck();
            // On the front, (160, 200) is the watermark marker. While zoomed, child 2, the key
            // button on this side, fades to 0.
            Press("layover_holder", 160, 200);
            WaitFor(() => Zoom() == 1.5f && Holder(2).Alpha == 0f);
            Assert.Equal("Watermerk", Text("popup_title"));
            Assert.Contains("popup_description \"Houd het biljet schuin", Screen());

            // Flat (z = 9.8) hides the watermark. Tilting raises its alpha to 0.825 (three
            // decimals), then to 1.
            Device.Sensor(0, 0, 9.8f);
            Assert.Equal(0f, Holder(1).Alpha);
            Device.Sensor(0, 5, -2);
            Assert.Equal(0.825f, Holder(1).Alpha, 3);
            Device.Sensor(0, 9, -12);
            Assert.Equal(1f, Holder(1).Alpha);

            Device.Tap("popup_close");
            // Closing zooms back out and brings the key button back.
            WaitFor(() => Zoom() == 1f && Holder(2).Alpha == 1f);

            TapUntil(() => Device.Tap("bill_flip"), () => Side("back.png"));
            // On the back, (560, 200) is the hologram marker.
            Press("layover_holder", 560, 200);
            WaitFor(() => Zoom() == 1.5f);
            Assert.Equal("Hologram", Text("popup_title"));
            // Near the end of the first frame's range the next one has faded in, so the step to it
            // at the boundary does not jump.
            Device.Sensor(0, 5, -0.8f);
            // Child 2 is the second frame here.
            Assert.Equal(0.98f, Holder(2).Alpha, 3);
            Device.Sensor(0, 5, -2);
            // At the larger tilt, both frame views show frame 2.
            Assert.Contains("back.png\nImageView image=bills/5euro/hologram_2.png (x2)\n", Screen());
            Device.Tap("popup_close");
            WaitFor(() => Zoom() == 1f);

            // Flipped twice, the back is laid out anew: the tilt steps its two frames as before,
            // and the front's marker spot does nothing there.
            TapUntil(() => Device.Tap("bill_flip"), () => Side("front.png"));
            TapUntil(() => Device.Tap("bill_flip"), () => Side("back.png"));
            Press("layover_holder", 160, 200);
            // The title still reads Hologram from before, since the front's spot opened nothing
            // new.
            Assert.Equal("Hologram", Text("popup_title"));
            Press("layover_holder", 560, 200);
            WaitFor(() => Zoom() == 1.5f);
            Device.Sensor(0, 5, -3);
            Assert.Contains("back.png\nImageView image=bills/5euro/hologram_2.png (x2)\n", Screen());
            // After a fresh layout the tilt still steps the frames, with frame 1's view at alpha
            // 0.8.
            Assert.Equal(0.8f, Holder(1).Alpha, 3);
            Device.Sensor(0, 0, 9.8f);
            // Lying flat returns to frame 1, with frame 2 transparent again.
            Assert.Contains("back.png\nImageView image=bills/5euro/hologram_1.png\nImageView image=bills/5euro/hologram_2.png transparent\n", Screen());

            // Once the feature is left, the screen's close button closes the check.
            Device.Tap("popup_close");
            Device.Tap("close");
            WaitFor(() => !Shows("bill_flip"));
        }

        [Fact]
        public void BillsJsonHasANoteOnEachRowEveryFeatureKindAndEveryPicture()
        {
            string assets = Path.Combine(AppContext.BaseDirectory, "Assets", "bills");
            JArray bills = (JArray)JObject.Parse(File.ReadAllText(Path.Combine(assets, "bills.json"))).GetValue("Bills");

            // Each of rows 1 and 2 has at least one note, and there are no other rows.
            Assert.Equal(new[] { 1, 2 }, bills.Select(b => (int)b["row"]).Distinct().OrderBy(r => r));
            var effects = bills.SelectMany(b => b["effects"]).ToList();
            // Together, the effects use exactly these three types.
            Assert.Equal(new[] { "alpha", "description", "hologram" }, effects.Select(e => (string)e["type"]).Distinct().OrderBy(t => t));
            foreach (JToken bill in bills)
            {
                // Five fixed picture keys per note, plus any layover image and flip frames of its
                // effects.
                var files = new[] { "image", "imageBack", "smallImage", "smallImageBack", "carroussel" }.Select(k => (string)bill[k])
                    .Concat(bill["effects"].Select(e => (string)e["layoverImage"]).Where(f => f != null))
                    .Concat(bill["effects"].Where(e => e["flipImages"] != null).SelectMany(e => e["flipImages"].Select(f => (string)f)));
                foreach (string file in files)
                {
                    // Each file is looked up in the note's own folder, named by its id, and must
                    // decode to a bitmap.
                    Assert.NotNull(Android.Graphics.BitmapFactory.DecodeFile(Path.Combine(assets, (string)bill["id"], file)));
                }
            }
        }
    }
}
