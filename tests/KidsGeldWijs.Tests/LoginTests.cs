/*
 * Drives the app's splash and login screens on a simulated device and checks the screen dump,
 * stored preferences, sound log and Logic data afterwards. Each test seeds profiles through the
 * test base, starts the app (or starts it already logged in), then acts with taps, touches and
 * list picks. Order matters: a profile is picked from the strip before the dial or keypad is used.
 * Waits sit where the app animates, so the next state can be read.
 */
using System.Linq;
using Android.Content;
using Android.Preferences;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs;
using nl.velnonix.kidsgeldwijs.login.activities;
using StandIn;
using Xunit;

namespace KidsGeldWijs.Tests
{
    public class LoginTests : DeviceTest
    {
        /// <summary>
        /// Reads the raw default-preferences XML from the app's home folder, so a restart can be
        /// compared byte for byte.
        /// </summary>
        private string StoredKey() => System.IO.File.ReadAllText(System.IO.Path.Combine(Home, "shared_prefs", "nl.velnonix.kidsgeldwijs_preferences.xml"));

        [Fact]
        public void SplashShowsTheVersionThenTheLoginScreenWithAStoredKey()
        {
            Seed("Tim", "1234");
            Device = new Device(typeof(Splash).Assembly);
            Device.Start();
            // Read straight after Start, while the splash is still current and before it hands
            // over to the login activity.
            Assert.Equal("versie 1.0", Text("versionNumber"));

            WaitFor(() => Device.CurrentActivity is LoginActivity);
            string prefs = StoredKey();
            // The value stored under the name "2013" must be exactly 100 letters or digits,
            // because the pattern is bounded by the closing quote and the next '<'.
            Assert.Matches("name=\"2013\">[A-Za-z0-9]{100}<", prefs);

            // Back leaves the app: the splash is not returned to.
            Device.Back();
            // Gives the back press time to finish the activity before Running is read.
            Device.Wait(100);
            Assert.False(Device.Running);

            Start();
            // A second start must leave the stored text unchanged, so the key is written once and
            // reused.
            Assert.Equal(prefs, StoredKey());
        }

        [Fact]
        public void StripListsProfilesNewestFirstAndSelectsTheTappedOne()
        {
            Profiel tim = Seed("Tim", "1234");
            Profiel eva = Seed("Eva", "4321");
            Start();

            // [\s\S]* spans line breaks, so this only checks that Eva, seeded last, is listed
            // above Tim.
            Assert.Matches("textViewName \"Eva\"[\\s\\S]*textViewName \"Tim\"", Device.Screen());
            // Index 1 is Tim because the strip lists the newest profile first.
            Device.Item("fragmentProfileList", 1);

            Assert.Equal("Tim", Text("textview_profile_name"));
            Assert.Contains("LinearLayout selected\nImageView profileImageView image=ProfielplaatjeKind\nTextView textViewName \"Tim\"", Screen());
            // The tapped profile's id must be stored under "profile_id" in the default
            // preferences.
            Assert.Equal(tim.Id, Global(Device));

            // The stored profile is selected again after a new start.
            Device.Quit();
            Start();
            Device.Wait(300);
            Assert.Equal("Tim", Text("textview_profile_name"));
        }

        /// <summary>
        /// Reads the preference on the device thread through the current activity, giving -1 when
        /// nothing is stored.
        /// </summary>
        private static int Global(Device device) => device.Run(() => PreferenceManager.GetDefaultSharedPreferences(device.CurrentActivity).GetInt("profile_id", -1));
    
        /// <summary>One digit with the dial: drag it 36 degrees to the left and tap the safe.</summary>
        private void Dial()
        {
            Device.Touch("dialer", "down", 200, 50);
            Device.Touch("dialer", "move", 111.8f, 78.6f);
            // The release is at the move point, so the gesture ends where the drag stopped.
            Device.Touch("dialer", "up", 111.8f, 78.6f);
            Device.Tap("LayoutFragmentKeyLayoutSafe");
        }

        [Fact]
        public void TheDialEntersDigitsAndTheFourthOpensTheSafe()
        {
            Seed("Tim", "1234");
            Start();
            Device.Item("fragmentProfileList", 0);
            Dial();
            Dial();
            Dial();
            // Three turns fill three fields; the fourth stays empty until the last turn.
            Assert.Equal("*", Text("txt_pin3"));
            Assert.Equal("", Text("txt_pin4"));

            Dial();

            // Opening the safe is not immediate, so the test polls for the logged-in footer.
            WaitFor(() => Shows("button_logout"));
            Assert.True(Shows("tekst_gesloten_envelop"));
            Assert.Equal(1, Count("sound: dooropen"));
        }

        [Fact]
        public void AWrongCodeTurnsTheStarsRedAndClearsThem()
        {
            Seed("Tim", "1234");
            Start();
            Device.Tap("btnTurnKeypad");
            Device.Tap("imgbtn_pin_1");
            Device.Tap("imgbtn_pin_9");
            Device.Tap("imgbtn_pin_backspace");
            Device.Tap("imgbtn_pin_2");
            // Typing 1, 9, backspace, 2 leaves two digits, so the three fields join to "*" + "*" +
            // "" = "**".
            Assert.Equal("**", Text("txt_pin1") + Text("txt_pin2") + Text("txt_pin3"));

            Device.Tap("imgbtn_pin_enter");

            // The stars stay visible but take the red ARGB colour before they are cleared.
            Assert.Contains("txt_pin1 \"*\" color=#ffd0312d", Screen());
            Assert.Equal(1, Count("sound: wrong"));
            Device.Wait(600);
            Assert.Equal("", Text("txt_pin1"));
            Assert.False(Shows("button_logout"));
        }

        [Fact]
        public void AProfileWithoutACodeNeverOpens()
        {
            Seed("Tim", null);
            Start();
            // With no code stored, even an empty entry counts as wrong and plays the sound once.
            EnterCode("");
            Device.Wait(500);
            Assert.Equal(1, Count("sound: wrong"));
            Assert.False(Shows("button_logout"));
        }

        [Fact]
        public void TheKeypadSwitchFlipsBackAndForth()
        {
            Seed("Tim", "1234");
            Start();
            Device.Tap("btnTurnKeypad");
            Assert.True(Shows("imgbtn_pin_5"));
            // Right after the flip, the switch is on but disabled, so an immediate second tap
            // would not register.
            Assert.Contains("btnTurnKeypad image=switch_on disabled activated", Screen());

            // Waits out the disabled period before flipping back to the dial.
            Device.Wait(1200);
            Device.Tap("btnTurnKeypad");

            Assert.True(Shows("dialer"));
            Assert.False(Shows("imgbtn_pin_5"));
        }

        [Fact]
        public void AParentGetsTheOverviewAndBackClosesTheSafe()
        {
            Profiel mama = Seed("Mama", "2222", ouder: true);
            Seed("Tim", "1234");
            // A parent lands on the child overview, and the child-only savings button is absent.
            StartLoggedIn(mama);
            Assert.True(Shows("childList"));
            Assert.False(Shows("button_savings"));

            Device.Back();
            Device.Wait(800);

            Assert.False(Shows("button_logout"));
            // Closing the safe also resets the switch to the dial side.
            Assert.Contains("btnTurnKeypad image=switch_off", Screen());
            Assert.Equal(1, Count("sound: doorclose"));
            WaitFor(() => !Shows("childList"));
            // The login screen is usable as before.
            EnterCode("2222");
            WaitFor(() => Shows("button_logout"));
        }

        [Fact]
        public void LogoutClosesTheSafeAndBooksDuePocketMoney()
        {
            Profiel tim = Seed("Tim", "1234");
            StartLoggedIn(tim);
            // Meanwhile a parent set a weekly amount that is due today.
            ZakgeldPeriodiek schedule = Logic.CreateZakgeldPeriodiek(tim.Id);
            // DayOfWeek counts from Sunday as 0, which the schedule's weekday uses, so the amount
            // is due today.
            schedule.weekdag = (int)System.DateTime.Today.DayOfWeek;
            schedule.waarde = 2.5;
            Logic.UpdateZakgeldPeriodiek(schedule);

            Device.Tap("button_logout");
            Device.Wait(800);

            Assert.False(Shows("button_logout"));
            Assert.True(Shows("fragmentProfileList"));
            // 12.5 is the seeded 10 plus one booking of 2.5 at logout.
            Assert.Equal(12.5, Logic.GetProfiel(tim.Id).spaarpotTotaleWaarde);
        }

        [Fact]
        public void TheKeypadHintShowsOncePerProfileUnlessTipsAreOff()
        {
            // With a parent there is no message about a missing parent profile.
            Seed("Mama", "2222", ouder: true);
            Seed("Tim", "1234");
            Seed("Eva", "4321");
            Start();
            // Index 0 is Eva, the newest; her first selection shows the dial hint.
            Device.Item("fragmentProfileList", 0);
            Assert.Contains("popup_desc \"Draai aan de schijf", Screen());
            Device.Tap("popup_close_button");
            Device.Item("fragmentProfileList", 1);
            Assert.True(Shows("popup_desc"));
            // Ticking "no more tips" switches Tim's hints off.
            Device.Tap("popup_hide");
            Assert.Contains("popup_hide image=popupvinkje selected", Screen());
            Device.Tap("popup_close_button");

            // Eva's hint was already shown once, so selecting her again shows nothing.
            Device.Item("fragmentProfileList", 0);
            Assert.False(Shows("popup_desc"));
            Assert.False(Logic.GetProfielen().Single(p => p.naam == "Tim").hints);
            // A message popup is shown every time.
            Device.Tap("button_new_profile");
            Device.Tap("save");
            Assert.Contains("popup_desc \"Vul je naam in.\"", Screen());
        }
    }
}
