/*
 * Tests BusinessLogic directly against its database in the fresh personal folder that AppTest
 * prepares, without starting the app. Before each test AppTest's constructor clears the app's
 * singletons and empties the folder, so each test starts with no rows. The helpers NewProfiel and
 * NewSchedule save their rows through the same Logic instance, so a row has its Id before another
 * row refers to it. The tests cover inserting a row, weekly pocket money with its transactions,
 * messages and last paid date, the order and read state of messages, and the rows a deleted
 * profile takes with it.
 */
using System;
using System.Linq;
using Jeugdsparen_Common;
using Xunit;

namespace KidsGeldWijs.Tests
{
    public class BusinessLogicTests : AppTest
    {
        /// <summary>
        /// This reads BusinessLogic.Instance on each use instead of storing it, because AppTest's
        /// constructor sets every static field named _instance to null before each test.
        /// </summary>
        private static BusinessLogic Logic => BusinessLogic.Instance;

        /// <summary>
        /// Child and parent are set as opposites. The profile is saved at once, so it has a real Id
        /// for the rows that refer to it.
        /// </summary>
        private static Profiel NewProfiel(bool ouder, double saldo = 0)
        {
            Profiel p = Logic.CreateNewProfiel();
            p.naam = ouder ? "Mama" : "Tim";
            p.ouder = ouder;
            p.kind = !ouder;
            p.spaarpotTotaleWaarde = saldo;
            Logic.UpdateProfiel(p);
            return p;
        }

        /// <summary>
        /// Leaving start null keeps the invoerDatum that CreateZakgeldPeriodiek set. The weekday is
        /// today's, so today is always a pay day.
        /// </summary>
        private static ZakgeldPeriodiek NewSchedule(Profiel p, double waarde, DateTime? start = null)
        {
            ZakgeldPeriodiek z = Logic.CreateZakgeldPeriodiek(p.Id);
            z.invoerDatum = start ?? z.invoerDatum;
            z.weekdag = (int)DateTime.Today.DayOfWeek;
            z.waarde = waarde;
            Logic.UpdateZakgeldPeriodiek(z);
            return z;
        }

        [Fact]
        public void NewRowIsInsertedAndGetsItsId()
        {
            Profiel p = Logic.CreateNewProfiel();
            // An Id of -1 marks a row that is not yet stored. UpdateProfiel inserts it and writes
            // the new Id back into the same object.
            Assert.Equal(-1, p.Id);

            Logic.UpdateProfiel(p);

            Assert.True(p.Id > 0);
            Assert.NotNull(Logic.GetProfiel(p.Id));
        }

        [Fact]
        public void PocketMoneyPaysEachDueWeekOnce()
        {
            Profiel kind = NewProfiel(false, 10);
            // Started 20 days ago; paid on today's weekday: 14 and 7 days ago and today.
            NewSchedule(kind, 2.5, DateTime.Today.AddDays(-20));

            // It returns true because something was paid: 10 + 3 × 2.5 = 17.5.
            Assert.True(Logic.UpdateZakgeldVoorProfiel(kind.Id, "Zakgeld"));

            Assert.Equal(17.5, Logic.GetProfiel(kind.Id).spaarpotTotaleWaarde);
            var transacties = Logic.GetTransactiesVoorProfiel(kind.Id);
            Assert.Equal(3, transacties.Count);
            Assert.All(transacties, t => Assert.Equal("bij", t.bijaf));
            // Transactions come back newest first. Each payment also leaves one unread message, so
            // there are 3.
            Assert.Equal(new[] { 0, 7, 14 }, transacties.Select(t => (DateTime.Today - t.bereiktOp.Date).Days));
            Assert.Equal(3, Logic.GetBerichtenAantalOngelezen(kind.Id));
            // laatsteDatum moves to today, so a second run finds no week due, returns false and
            // leaves the balance as it was.
            Assert.Equal(DateTime.Today, Logic.GetZakgeldPeriodiek(kind.Id).laatsteDatum.Date);

            Assert.False(Logic.UpdateZakgeldVoorProfiel(kind.Id, "Zakgeld"));
            Assert.Equal(17.5, Logic.GetProfiel(kind.Id).spaarpotTotaleWaarde);
        }

        [Fact]
        public void AChangedWeekdayIsPaidFromTheNextPaymentOn()
        {
            Profiel kind = NewProfiel(false);
            ZakgeldPeriodiek z = NewSchedule(kind, 2, DateTime.Today.AddDays(-20));
            // Last paid 14 days ago, then moved to yesterday's weekday: paid 8 and 1 days ago.
            z.laatsteDatum = DateTime.Today.AddDays(-14);
            z.weekdag = (int)DateTime.Today.AddDays(-1).DayOfWeek;
            Logic.UpdateZakgeldPeriodiek(z);

            Assert.True(Logic.UpdateZakgeldVoorProfiel(kind.Id, "Zakgeld"));
            // The old weekday, today and 7 days ago, is not paid once the weekday has changed.
            Assert.Equal(new[] { 1, 8 }, Logic.GetTransactiesVoorProfiel(kind.Id).Select(t => (DateTime.Today - t.bereiktOp.Date).Days));
        }

        [Fact]
        public void PocketMoneyForEveryoneSkipsParentsAndChildrenWithoutSchedule()
        {
            Profiel ouder = NewProfiel(true, 5);
            NewSchedule(ouder, 2);
            Profiel zonder = NewProfiel(false, 5);

            // False: the parent is skipped despite having a schedule, and the child without one
            // has nothing due.
            Assert.False(Logic.UpdateZakgeldVoorIedereen("Zakgeld"));

            // A schedule starts on the day it is made, so today's week is the only one due.
            Profiel kind = NewProfiel(false, 5);
            NewSchedule(kind, 2);
            Assert.True(Logic.UpdateZakgeldVoorIedereen("Zakgeld"));

            // Only the child with a schedule is paid: 5 + 2 = 7.
            Assert.Equal(5, Logic.GetProfiel(ouder.Id).spaarpotTotaleWaarde);
            Assert.Equal(5, Logic.GetProfiel(zonder.Id).spaarpotTotaleWaarde);
            Assert.Equal(7, Logic.GetProfiel(kind.Id).spaarpotTotaleWaarde);
        }

        [Fact]
        public void MessagesListUnreadFirstUpToMaxAndAreMarkedRead()
        {
            Profiel kind = NewProfiel(false);
            for (int i = 0; i < 5; i++)
            {
                Bericht b = Logic.CreateBericht();
                b.profielId = kind.Id;
                b.bericht = "b" + i;
                b.verzondenDatum = DateTime.Now.AddMinutes(i);
                // b0 and b1 are unread; b2 to b4 are read, and b4 has the latest send time.
                b.gelezen = i >= 2;
                Logic.UpdateBericht(b, false);
            }

            Assert.Equal(2, Logic.GetBerichtenAantalOngelezen(kind.Id));
            // With a maximum of 3, the result holds both unread messages and the newest read one,
            // in the order asserted.
            Assert.Equal(new[] { "b4", "b1", "b0" }, Logic.GetBerichten(3, kind.Id).Select(b => b.bericht));

            Logic.UpdateBerichtenAllesGelezen(kind.Id);

            Assert.Equal(0, Logic.GetBerichtenAantalOngelezen(kind.Id));
            Assert.Empty(Logic.GetBerichten(0, kind.Id));

            // Deleting with the event and no listener.
            Logic.DeleteBericht(Logic.GetBerichtenGelezen(1, kind.Id)[0], true);
            // All five are read by now and one was deleted, which leaves 4. A maximum of 0 returns
            // them all.
            Assert.Equal(4, Logic.GetBerichtenGelezen(0, kind.Id).Count);
        }

        [Fact]
        public void DeletingAProfileRemovesItsRows()
        {
            Profiel kind = NewProfiel(false);
            Profiel ander = NewProfiel(false);
            // Both profiles get one row of each kind, so the assertions can check that only kind's
            // rows go.
            foreach (Profiel p in new[] { kind, ander })
            {
                Spaardoel s = Logic.CreateNewSpaardoel(1);
                s.profielId = p.Id;
                Logic.UpdateSpaardoel(s);
                Karwei k = Logic.CreateNewKarwei();
                k.profielId = p.Id;
                Logic.UpdateKarwei(k);
                Transactie t = Logic.CreateNewTransactie();
                t.profielId = p.Id;
                Logic.UpdateTransactie(t);
                NewSchedule(p, 1);
                // Each profile gets one unread and one read message. GetBerichtenGelezen lists
                // only the read one, hence Single for ander.
                foreach (bool gelezen in new[] { false, true })
                {
                    Bericht b = Logic.CreateBericht();
                    b.profielId = p.Id;
                    b.gelezen = gelezen;
                    Logic.UpdateBericht(b, false);
                }
            }

            // The whole Profiel object is passed, not its Id.
            Logic.DeleteProfiel(kind);

            Assert.Null(Logic.GetProfiel(kind.Id));
            Assert.Empty(Logic.GetSpaardoelenVoorProfiel(kind.Id));
            Assert.Empty(Logic.GetKarweien(kind.Id));
            Assert.Empty(Logic.GetTransactiesVoorProfiel(kind.Id));
            Assert.Null(Logic.GetZakgeldPeriodiek(kind.Id));
            Assert.Empty(Logic.GetBerichtenGelezen(0, kind.Id));
            Assert.Single(Logic.GetBerichtenGelezen(0, ander.Id));
            Assert.Single(Logic.GetSpaardoelenVoorProfiel(ander.Id));
            Assert.NotNull(Logic.GetZakgeldPeriodiek(ander.Id));
        }
    }
}
