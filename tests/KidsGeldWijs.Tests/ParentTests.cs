/*
 * Tests the parent's side: the child overview, the deposit and withdrawal form with its
 * validation, the weekly pocket money schedule, and when due weeks are booked. Data is seeded and
 * altered directly through Logic. Results are read both from the screen and back through Logic, so
 * each test checks the stored state as well as what is shown. Weekly fills and confirms the
 * schedule form for the child selected in the list. Marked treats a non-null background as a
 * field's error mark.
 */
using System;
using System.Linq;
using Android.Widget;
using Jeugdsparen_Common;
using Xunit;

namespace KidsGeldWijs.Tests
{
    public class ParentTests : DeviceTest
    {
        /// <summary>
        /// Reads the profile anew, so the balance reflects what the app stored rather than the
        /// seeded object.
        /// </summary>
        private static double Saldo(Profiel p) => Logic.GetProfiel(p.Id).spaarpotTotaleWaarde;

        /// <summary>
        /// Only the texts of the profile's messages, as returned by GetBerichten.
        /// </summary>
        private static string[] Berichten(Profiel p) => Logic.GetBerichten(0, p.Id).Select(b => b.bericht).ToArray();

        /// <summary>A field shows its error background; untouched fields have none.</summary>
        private bool Marked(string id) => Run(() => Device.Find(id).Background != null);

        private static void Goal(Profiel p, string naam, double waarde)
        {
            Spaardoel s = Logic.CreateNewSpaardoel(1);
            s.profielId = p.Id;
            s.naam = naam;
            s.waarde = waarde;
            Logic.UpdateSpaardoel(s);
        }

        /// <summary>Sets the weekly amount and weekday of the selected child in its form.</summary>
        private void Weekly(string euros, string cents, int weekday)
        {
            Device.Tap("btnPeriodiek");
            // An empty cents string is allowed; "3" with "" is stored as 3.0.
            Device.Type("et_value_euro", euros);
            Device.Type("et_value_cents", cents);
            // Completes the cents field the way the keyboard's done action would, before the
            // weekday is chosen.
            Device.Done("et_value_cents");
            // The spinner index runs from Sunday as 0, as DayOfWeek does.
            Device.Item("spinner_schedule_weekday", weekday);
            Device.Tap("btn_ConfirmRepeatDeposit");
            // The form closes once the schedule is stored; later reads depend on that.
            WaitFor(() => !Shows("btn_ConfirmRepeatDeposit"));
        }

        [Fact]
        public void OverviewShowsTheSelectedChildsBalanceGoalsChoresAndTransactions()
        {
            // Seeding Tim, Mama, then Eva makes the newest-first child list read Eva, Tim, without
            // the parent.
            Profiel tim = Seed("Tim", "1234", saldo: 7.5);
            Profiel mama = Seed("Mama", "9999", ouder: true);
            Profiel eva = Seed("Eva", "4321", saldo: 12);
            Goal(tim, "Fiets", 120);
            Goal(eva, "Pop", 15);
            Karwei k = Logic.CreateNewKarwei();
            k.profielId = tim.Id;
            k.wat = "Afwassen";
            k.metWie = "Mama";
            // The chore amount is stored as Dutch decimal text and shown as "€ 2,00".
            k._voorHoeveel = "2,00";
            k.bereiktOp = DateTime.Now;
            Logic.UpdateKarwei(k);
            Transactie t = Logic.CreateNewTransactie();
            t.profielId = eva.Id;
            // The row for this deposit is shown as "Storting (bij)" with its value.
            t.naam = "deposit";
            t.bijaf = "bij";
            t.waarde = 3;
            t.bereiktOp = DateTime.Now;
            Logic.UpdateTransactie(t);
            StartLoggedIn(mama);

            // Only the children, newest first; the first is shown with her own goals.
            Assert.Equal(new[] { "Eva", "Tim" }, Run(() =>
            {
                var list = (ListView)Device.Find("childList");
                return Enumerable.Range(0, list.Adapter.Count).Select(i => ((Profiel)list.Adapter.GetItem(i)).naam).ToArray();
            }));
            Assert.Equal("Spaargeld van Eva:", Text("savingsFrom"));
            // Amounts use a euro sign, a space and a decimal comma.
            Assert.Equal("€ 12,00", Text("money"));
            Assert.Equal("Kluiscode: 4321", Text("vaultCode"));
            Assert.Equal("Spaart voor Pop", Text("tv_task_name"));

            Device.Item("childList", 1);
            Assert.Equal("Spaargeld van Tim:", Text("savingsFrom"));
            Assert.Equal("€ 7,50", Text("money"));
            Assert.Equal("Kluiscode: 1234", Text("vaultCode"));
            Assert.Contains("LinearLayout selected\nImageView profileImageView image=ProfielplaatjeKind\nTextView textViewName \"Tim\"", Screen());
            Assert.Equal("Spaart voor Fiets", Text("tv_task_name"));
            Assert.Equal("€ 120,00", Text("tv_txreward"));
            Device.Tap("ChildListsChoresButton");
            Assert.Equal("Afwassen voor Mama", Text("tv_task_name"));
            Assert.Equal("€ 2,00", Text("tv_txreward"));
            Device.Tap("ChildListsTransactionsButton");
            // Tim has no deposits, so the empty text shows instead of rows.
            Assert.Equal("Nog geen stortingen.", Text("empty"));

            Device.Item("childList", 0);
            Assert.Equal("Spaart voor Pop", Text("tv_task_name"));
            Device.Tap("ChildListsTransactionsButton");
            Assert.Equal("Storting (bij)", Text("tv_task_name"));
            Assert.Equal("€ 3,00", Text("tv_txreward"));
        }

        [Fact]
        public void GoalAndChoreRowsTellHowLongAgoTheyChangedNewestFirst()
        {
            Profiel tim = Seed("Tim", "1234");
            Profiel mama = Seed("Mama", "9999", ouder: true);
            Goal(tim, "Pop", 15);
            Spaardoel pop = Logic.GetSpaardoelenVoorProfiel(tim.Id).Single();
            // Backdating by two days gives the older row its "2 dagen geleden" text.
            pop.bereiktOp = DateTime.Now.AddDays(-2);
            Logic.UpdateSpaardoel(pop);
            Karwei k = Logic.CreateNewKarwei();
            k.profielId = tim.Id;
            k.naam = "Tim";
            k.wat = "Afwassen";
            k.metWie = "Mama";
            k._voorHoeveel = "2,00";
            Logic.UpdateKarwei(k);
            // Tim saves a goal from its form and is paid for his chore.
            StartLoggedIn(tim);
            // Closes the goal form, which the test fills and saves on the next steps.
            Device.Tap("imageButton_CloseButton_Fragment_SafeFor");
            Device.Type("fos_etxt_title", "Fiets");
            Device.Type("fos_etxt_payment_1", "12");
            Device.Tap("fos_bnt_save");
            WaitFor(() => Run(() => Device.Find("button_chores").Enabled));
            Device.Tap("button_chores");
            Device.Item("taakLijstView", 1);
            Device.Tap("KarweiBereikt");
            Device.Tap("disallow");
            // The child's session ends before the parent logs in.
            Device.Quit();

            StartLoggedIn(mama);
            Assert.Equal("Spaart voor Fiets", Text("tv_task_name"));
            // Tim's new Fiets goal is listed first, changed seconds ago.
            Assert.EndsWith("sec. geleden", Text("tv_amount"));
            // Index 1 picks the second tv_amount, the backdated Pop goal.
            Assert.Equal("2 dagen geleden", Run(() => ((TextView)Device.Find("tv_amount", 1)).Text));
            Device.Tap("ChildListsChoresButton");
            // The chore the child just acted on was also updated seconds ago.
            Assert.EndsWith("sec. geleden", Text("tv_amount"));
        }

        [Fact]
        public void DepositAndWithdrawalChangeThePiggyBankAndMessageTheChild()
        {
            Profiel tim = Seed("Tim", "1234");
            Profiel mama = Seed("Mama", "9999", ouder: true);
            StartLoggedIn(mama);
            Device.Tap("btnStorting");
            // A new form starts on the "in" choice.
            Assert.Contains("RadioButton depositbij \"Erbij\" checked", Screen());

            // Nothing filled in: the amount is marked and explained.
            Device.Tap("submit");
            Assert.Equal("Vul een bedrag in dat groter is dan 0.", Text("popup_desc"));
            // An empty amount marks both amount fields.
            Assert.True(Marked("euros") && Marked("cents"));
            // An amount but no message: only the message is marked now.
            Device.Type("euros", "2");
            Device.Type("cents", "50");
            Device.Tap("submit");
            Assert.Equal("Schrijf een berichtje bij de storting.", Text("popup_desc"));
            Assert.False(Marked("euros"));
            Assert.True(Marked("depositmessage"));
            // Nothing is booked until the form is complete: the balance stays at the seeded 10 and
            // there are no transactions.
            Assert.Equal(10, Saldo(tim));
            Assert.Empty(Logic.GetTransactiesVoorProfiel(tim.Id));

            Device.Type("depositmessage", "Voor je verjaardag");
            Device.Tap("submit");
            WaitFor(() => !Shows("submit"));
            Assert.False(Shows("popup_desc"));
            // 10 + 2.50 = 12.50, shown on the overview as "€ 12,50".
            Assert.Equal(12.5, Saldo(tim));
            Assert.Equal("€ 12,50", Text("money"));
            Assert.Equal(1, Count("sound: wissel"));
            Transactie bij = Logic.GetTransactiesVoorProfiel(tim.Id).Single();
            Assert.Equal(("deposit", "bij", 2.5), (bij.naam, bij.bijaf, bij.waarde));
            // The child gets a message that includes the parent's text.
            Assert.Contains("Tim, er is € 2,50 in je spaarpot gestort: Voor je verjaardag", Berichten(tim));

            // Out: one digit of cents is a number of cents, and the stored value stays positive.
            Device.Tap("btnStorting");
            Device.Tap("depositaf");
            Device.Type("euros", "1");
            // "1" and "5" mean 1 euro and 5 cents, so the amount is 1.05, not 1.50.
            Device.Type("cents", "5");
            Device.Type("depositmessage", "Snoep");
            Device.Tap("submit");
            WaitFor(() => !Shows("submit"));
            // 12.50 − 1.05 = 11.45, compared to six decimals because of floating point.
            Assert.Equal(11.45, Saldo(tim), 6);
            // First is the newest transaction, the withdrawal.
            Transactie af = Logic.GetTransactiesVoorProfiel(tim.Id).First();
            // The direction is kept in bijaf, so the stored value stays 1.05 rather than negative.
            Assert.Equal(("af", 1.05), (af.bijaf, af.waarde));
            Assert.Contains("Er is € 1,05 uit je spaarpot gehaald: Snoep", Berichten(tim));
            Assert.Equal("Storting (af)", Text("tv_task_name"));
        }

        [Fact]
        public void WeeklyPocketMoneyIsStartedChangedAndStopped()
        {
            Profiel tim = Seed("Tim", "1234");
            Profiel mama = Seed("Mama", "9999", ouder: true);
            StartLoggedIn(mama);
            Assert.False(Shows("imgActivePeriodiekButton"));
            Device.Tap("btnPeriodiek");
            Assert.Equal("Weekgeld voor Tim", Text("tv_OverlayAvatarName"));
            // A new schedule starts on index 0, Sunday.
            Assert.Contains("Spinner spinner_schedule_weekday selected=0\nTextView \"Zondag\"\nTextView \"Maandag\"", Screen());
            // There is nothing to delete before a schedule exists.
            Assert.False(Shows("btn_DeleteButton"));

            Device.Tap("btn_ConfirmRepeatDeposit");
            Assert.Equal("Vul een bedrag in dat groter is dan 0.", Text("popup_desc"));
            Assert.True(Marked("et_value_euro") && Marked("et_value_cents"));
            // A rejected confirm stores no schedule.
            Assert.Null(Logic.GetZakgeldPeriodiek(tim.Id));
            // Back dismisses the error before the form is opened again.
            Device.Back();

            Weekly("3", "", 3);
            ZakgeldPeriodiek z = Logic.GetZakgeldPeriodiek(tim.Id);
            Assert.Equal((3, 3.0), (z.weekdag, z.waarde));
            Assert.True(Shows("imgActivePeriodiekButton"));
            Assert.Equal("Weekgeld aangezet", Text("tv_task_name"));
            Assert.Contains("Je krijgt voortaan elke week € 3,00 zakgeld.", Berichten(tim));
            // Starting a schedule books no money at once; the balance stays at 10.
            Assert.Equal(10, Saldo(tim));

            // The form shows what is stored; a change starts nothing new.
            Device.Tap("btnPeriodiek");
            Assert.Contains("Spinner spinner_schedule_weekday selected=3", Screen());
            // The stored 3.0 is shown again as "3" and "00".
            Assert.Equal(("3", "00"), (Text("et_value_euro"), Text("et_value_cents")));
            Device.Back();
            Weekly("4", "50", 6);
            z = Logic.GetZakgeldPeriodiek(tim.Id);
            Assert.Equal((6, 4.5), (z.weekdag, z.waarde));
            // Changing the amount and weekday adds no transaction beyond the one made at the
            // start.
            Assert.Single(Logic.GetTransactiesVoorProfiel(tim.Id));

            Device.Tap("btnPeriodiek");
            // Deleting closes the form and removes the schedule.
            Device.Tap("btn_DeleteButton");
            WaitFor(() => !Shows("btn_DeleteButton"));
            Assert.Null(Logic.GetZakgeldPeriodiek(tim.Id));
            Assert.False(Shows("imgActivePeriodiekButton"));
            Transactie stop = Logic.GetTransactiesVoorProfiel(tim.Id).First();
            // The stop transaction carries the last amount, 4.5.
            Assert.Equal(("periodic_deposit", "stop", 4.5), (stop.naam, stop.bijaf, stop.waarde));
            Assert.Equal("Weekgeld gestopt", Text("tv_task_name"));
        }

        [Fact]
        public void DueWeeksArePaidAtLogoutOnResumeAndWhenTheChildsSavingsOpen()
        {
            Profiel tim = Seed("Tim", "1234");
            Profiel mama = Seed("Mama", "9999", ouder: true);
            Profiel eva = Seed("Eva", "4321");
            StartLoggedIn(mama);
            // The parent's footer has no savings, chores or banknote check.
            Assert.False(Shows("button_savings") || Shows("button_chores") || Shows("button_billcheck"));
            Assert.True(Shows("button_messages"));

            // The spinner runs from Sunday, as DayOfWeek does: Eva is paid today, Tim tomorrow.
            int today = (int)DateTime.Today.DayOfWeek;
            // Eva, listed first as the newest, is due today.
            Weekly("2", "", today);
            Device.Item("childList", 1);
            // Tim's day is tomorrow; the % 7 turns Saturday (6) into Sunday (0).
            Weekly("3", "", (today + 1) % 7);
            // Setting up a schedule pays nothing, even when today is due.
            Assert.Equal(10, Saldo(eva));

            Device.Tap("button_logout");
            WaitFor(() => !Shows("button_logout"));
            Assert.Equal(1, Count("sound: doorclose"));
            // Logout books Eva's 2 (10 + 2 = 12), while Tim is not yet due.
            Assert.Equal(12, Saldo(eva));
            Assert.Equal(10, Saldo(tim));
            Assert.Single(Berichten(eva), "Je weekgeld staat in je spaarpot!");
            Transactie week = Logic.GetTransactiesVoorProfiel(eva.Id).First();
            Assert.Equal(("periodic_deposit", "bij", 2.0), (week.naam, week.bijaf, week.waarde));

            // Two missed weeks are paid when the login screen comes back.
            ZakgeldPeriodiek z = Logic.GetZakgeldPeriodiek(eva.Id);
            // Moving the last payment back 14 days makes two weeks due.
            z.laatsteDatum = z.laatsteDatum.AddDays(-14);
            Logic.UpdateZakgeldPeriodiek(z);
            Device.Quit();
            Start();
            // 12 + 2 × 2 = 16, booked when the login screen starts again.
            Assert.Equal(16, Saldo(eva));

            // One more when Eva opens her savings.
            z = Logic.GetZakgeldPeriodiek(eva.Id);
            // Moving it back 7 more days makes one week due.
            z.laatsteDatum = z.laatsteDatum.AddDays(-7);
            Logic.UpdateZakgeldPeriodiek(z);
            // Index 0 of the login strip is Eva, the newest profile.
            Device.Item("fragmentProfileList", 0);
            EnterCode("4321");
            WaitFor(() => Shows("button_logout"));
            // 16 + 2 = 18, booked when Eva's savings open.
            Assert.Equal(18, Saldo(eva));
            // 1 + 2 + 1 = 4 weekly messages, one per week paid.
            Assert.Equal(4, Berichten(eva).Count(b => b == "Je weekgeld staat in je spaarpot!"));
            Assert.Equal(10, Saldo(tim));
        }
    }
}
