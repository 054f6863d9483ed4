using System.IO;
using System.Linq;
using Jeugdsparen_Common;
using Xunit;

namespace KidsGeldWijs.Tests
{
    public class ProfileTests : DeviceTest
    {
        private void FillForm(string naam, string code)
        {
            Device.Type("vaultinput_name", naam);
            Device.Done("vaultinput_name");
            Device.Type("year", "2012");
            Device.Tap("button1");
            Device.Type("vaultcode_one", code);
        }

        private static bool PictureFiles(string foto) => File.Exists(foto + "_regular.png") && File.Exists(foto + "_border_normal.png");

        [Fact]
        public void ANewChildGetsTenEurosPicturesAWelcomeAndAStarterGoal()
        {
            Seed("Mama", "2222", ouder: true);
            Start();
            Device.Tap("button_new_profile");
            // A parent exists, so the parent box is hidden.
            Assert.False(Shows("vault_parent_check"));

            FillForm("Tim", "1234");
            Device.Tap("save");

            Profiel tim = Logic.GetProfielen().Single(p => p.naam == "Tim");
            Assert.Equal(("1234", 10.0, true, false), (tim.pin, tim.spaarpotTotaleWaarde, tim.kind, tim.ouder));
            Assert.Equal(new System.DateTime(2012, 1, 1), tim.geboorteDatum);
            Spaardoel goal = Logic.GetSpaardoelenVoorProfiel(tim.Id).Single();
            Assert.Equal(("Schoenen", 5.95, 1), (goal.naam, goal.waarde, goal.positie));
            // Dated when it is made, as the parent's list shows it.
            Assert.InRange(goal.bereiktOp, System.DateTime.Now.AddMinutes(-5), System.DateTime.Now);
            Assert.NotEqual(tim.foto, goal.foto);
            Assert.True(PictureFiles(tim.foto) && PictureFiles(goal.foto));
            Assert.Equal("Welkom Tim! Dit is je eigen kluis.", Logic.GetBerichten(10, tim.Id).Single().bericht);
            Assert.False(Shows("save"));
            Assert.Equal("Tim", Text("textview_profile_name"));
        }

        [Fact]
        public void SavingMarksEachEmptyFieldAndStoresNothing()
        {
            Seed("Mama", "2222", ouder: true);
            Start();
            Device.Tap("button_new_profile");

            Device.Tap("save");
            string screen = Screen();
            Assert.Contains("EditText vaultinput_name \"\" bg=input_field_error", screen);
            Assert.Contains("EditText vaultcode_four \"\" bg=input_field_error", screen);
            Assert.Contains("popup_desc \"Vul je naam in.\"", screen);

            Device.Type("vaultinput_name", "Tim");
            Device.Tap("save");
            Assert.Contains("popup_desc \"Kies je geboortedatum.\"", Screen());

            FillForm("Tim", "123");
            Device.Tap("save");
            screen = Screen();
            Assert.Contains("EditText vaultcode_four \"\" bg=input_field_error", screen);
            Assert.DoesNotContain("EditText vaultcode_three \"3\" bg=", screen);
            Assert.Contains("popup_desc \"Vul alle vier de cijfers van je kluiscode in.\"", screen);
            Assert.Single(Logic.GetProfielen());
        }

        [Fact]
        public void AboutCreatesTheParentWhoGreetsEveryChild()
        {
            Profiel tim = Seed("Tim", "1234");
            Start();
            Assert.Contains("popup_desc \"Er is nog geen ouderprofiel.", Screen());
            Device.Tap("button_about");
            Assert.Equal("Versie 1.0", Text("AboutVersion"));

            Device.Tap("LoginParentButton");
            Device.Wait(100);
            Assert.Contains("vault_parent_check bg=vault_button_check_on", Screen());
            FillForm("Mama", "2222");
            Device.Tap("save");

            Profiel mama = Logic.GetProfielenOuder().Single();
            Assert.Equal("Mama", mama.naam);
            Assert.Equal("Mama heeft nu ook een kluis als ouder.", Logic.GetBerichten(10, tim.Id).Single().bericht);
            Device.Tap("button_about");
            Assert.False(Shows("LoginParentButton"));
        }

        [Fact]
        public void EditingChangesTheProfileAndTheFooter()
        {
            Profiel tim = Seed("Tim", "1234");
            StartLoggedIn(tim);
            Device.Tap("button_edit");
            Assert.Equal("Tim", Text("vaultinput_name"));
            Assert.Equal("1234", Text("vaultcode_one") + Text("vaultcode_two") + Text("vaultcode_three") + Text("vaultcode_four"));
            Assert.False(Shows("vault_parent_check"));
            Assert.True(Shows("deleteprofile"));
            Assert.Contains("vault_enabled_hints bg=vault_button_check_off\nTextView \"Geen tips meer\"", Screen());

            Device.Type("vaultinput_name", "Timmy");
            Device.Type("vaultcode_one", "9");
            Device.Type("vaultcode_two", "8");
            Device.Type("vaultcode_three", "7");
            Device.Type("vaultcode_four", "6");
            Device.Tap("vault_enabled_hints");
            Device.Tap("save");

            Profiel stored = Logic.GetProfiel(tim.Id);
            Assert.Equal(("Timmy", "9876", false), (stored.naam, stored.pin, stored.hints));
            Assert.True(PictureFiles(stored.foto));
            Assert.False(Shows("save"));
            Assert.Equal("Timmy", Text("textview_name"));
            Assert.Contains("ImageViewFragmentProfileProfilePicture image=" + Path.GetFileName(stored.foto) + "_regular.png", Screen());
        }

        [Fact]
        public void DeletingAfterConfirmationRemovesTheSafeAndClosesIt()
        {
            Profiel eva = Seed("Eva", "4321", ouder: true);
            Profiel tim = Seed("Tim", "1234");
            tim.foto = Path.Combine(Home, "tim");
            Logic.UpdateProfiel(tim);
            Spaardoel goal = Logic.CreateNewSpaardoel(1);
            goal.profielId = tim.Id;
            goal.naam = "Fiets";
            goal.waarde = 5;
            goal.foto = Path.Combine(Home, "goal");
            Logic.UpdateSpaardoel(goal);
            foreach (string file in new[] { "tim_regular.png", "tim_border_normal.png", "tim_border_selected.png", "goal_regular.png" })
            {
                File.WriteAllText(Path.Combine(Home, file), "");
            }
            Logic.UpdateZakgeldPeriodiek(Logic.CreateZakgeldPeriodiek(tim.Id));
            StartLoggedIn(tim);
            Device.Tap("button_edit");
            Device.Tap("deleteprofile");
            Assert.Equal("Weet je zeker dat je deze kluis wilt verwijderen?", Text("deleteVaultText"));
            Device.Tap("buttonTerug");
            Assert.False(Shows("buttonConfirm"));
            Assert.True(Shows("save"));

            Device.Tap("deleteprofile");
            Device.Tap("buttonConfirm");
            Device.Wait(800);

            Assert.Null(Logic.GetProfiel(tim.Id));
            Assert.Empty(Logic.GetSpaardoelenVoorProfiel(tim.Id));
            Assert.Null(Logic.GetZakgeldPeriodiek(tim.Id));
            Assert.Empty(Directory.GetFiles(Home, "*.png"));
            Assert.False(Shows("button_logout"));
            Assert.False(Shows("save"));
            Assert.Equal("Eva", Text("textview_profile_name"));
            Assert.DoesNotContain("\"Tim\"", Screen());
            WaitFor(() => !Shows("tekst_gesloten_envelop"));
        }

        [Fact]
        public void OverlaysCloseOnTheirBackgroundAndWithBack()
        {
            Seed("Mama", "2222", ouder: true);
            Start();
            Device.Tap("button_about");
            Device.Tap("rlOverlayBackground");
            Assert.False(Shows("AboutVersion"));

            Device.Tap("button_new_profile");
            Device.Back();
            Assert.False(Shows("save"));
            Assert.True(Shows("fragmentProfileList"));
        }
    }
}
