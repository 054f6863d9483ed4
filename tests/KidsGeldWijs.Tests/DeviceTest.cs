using System;
using System.Diagnostics;
using System.Linq;
using Android.Views;
using Jeugdsparen_Common;
using nl.velnonix.kidsgeldwijs;
using nl.velnonix.kidsgeldwijs.login.activities;
using StandIn;
using Xunit;

namespace KidsGeldWijs.Tests
{
    /// <summary>
    /// Starts the app on the stand-in device, as a user would, in a fresh personal folder, and
    /// closes it after the test.
    /// </summary>
    public abstract class DeviceTest : AppTest, IDisposable
    {
        protected Device Device;

        protected static BusinessLogic Logic => BusinessLogic.Instance;

        /// <summary>Starts the app and waits for the login screen.</summary>
        protected void Start()
        {
            Device = new Device(typeof(Splash).Assembly);
            Device.Start();
            WaitFor(() => Device.CurrentActivity is LoginActivity);
        }

        /// <summary>Starts the app, taps the profile in the strip and opens its safe with the keypad.</summary>
        protected void StartLoggedIn(Profiel profiel)
        {
            Start();
            // The strip lists the profiles newest first.
            Device.Item("fragmentProfileList", Logic.GetProfielen().FindIndex(p => p.Id == profiel.Id));
            EnterCode(profiel.pin);
            WaitFor(() => Shows("button_logout"));
            Device.Wait(700);
        }

        /// <summary>Flips to the numeric keypad and enters the code.</summary>
        protected void EnterCode(string code)
        {
            Device.Tap("btnTurnKeypad");
            Device.Wait(100);
            foreach (char digit in code)
            {
                Device.Tap("imgbtn_pin_" + digit);
            }
            Device.Tap("imgbtn_pin_enter");
        }

        protected static Profiel Seed(string naam, string pin, bool ouder = false, double saldo = 10)
        {
            Profiel p = Logic.CreateNewProfiel();
            p.naam = naam;
            p.pin = pin;
            p.ouder = ouder;
            p.kind = !ouder;
            p.hints = true;
            p.spaarpotTotaleWaarde = saldo;
            Logic.UpdateProfiel(p);
            return p;
        }

        protected T Run<T>(Func<T> onUiThread) => Device.Run(onUiThread);

        /// <summary>The screen listing with each line's indent removed.</summary>
        protected string Screen() => string.Join("\n", Device.Screen().Split('\n').Select(l => l.Trim()));

        /// <summary>The text of the visible text view with this id.</summary>
        protected string Text(string id) => Run(() => ((Android.Widget.TextView)Device.Find(id)).Text);

        protected bool Shows(string id) => Run(() => Device.Windows.Any(w => Find(w.Root, id)));

        private static bool Find(View v, string id)
        {
            if (v.Visibility != ViewStates.Visible)
            {
                return false;
            }
            return Device.IdName(v.Id) == id || (v is ViewGroup g && Enumerable.Range(0, g.ChildCount).Any(i => Find(g.GetChildAt(i), id)));
        }

        protected int Count(string line) => Device.Log.Count(l => l == line);

        protected void WaitFor(Func<bool> condition, int millis = 15000)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.Null(Device.Crash);
                Assert.True(clock.ElapsedMilliseconds < millis, "timed out");
                Device.Wait(50);
            }
        }

        public void Dispose()
        {
            Exception crash = Device?.Crash;
            Device?.Quit();
            Assert.Null(crash);
        }
    }
}
