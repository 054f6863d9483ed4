/*
 * Serves as the single access layer between callers and the Database class for Profiel, Spaardoel,
 * Bericht, Karwei, Transactie, Kalender, PopupShown and ZakgeldPeriodiek records. Each public call
 * opens its own Database on one shared file path inside a using block, runs one or a few queries,
 * and disposes it before returning, so no connection is kept between calls. Writes are reported
 * through one event per record type, raised with the record type and an Insert, Update or Delete
 * action. Deleting a profile cascades to its child records, and deleting some records also removes
 * their image files on disk. UpdateZakgeldVoorProfiel and nextScheduledDate together turn a weekly
 * ZakgeldPeriodiek setting into catch-up deposit transactions and messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Util;
using System.IO;
using System.Security.Cryptography;


namespace Jeugdsparen_Common
{
	public class BusinessLogic
	{
		/// <summary>
		/// Database file in the user's Personal folder; every method builds a fresh Database on
		/// this path rather than holding one open.
		/// </summary>
		private string DatabasePath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), "profiel.db");

        /// <summary>
        /// Handlers receive only the record type and the action, not the id or the record, so they
        /// must re-query to see what changed.
        /// </summary>
        public delegate void DataSetChangedEvent(Type type, DatabaseAction action);
		/// <summary>
		/// One event per record type; each is raised only after the matching database call reports
		/// a result that fireChangedEvent or the delete methods accept.
		/// </summary>
		public event DataSetChangedEvent ProfielChangedEvent;
        public event DataSetChangedEvent SpaardoelChangedEvent;
		public event DataSetChangedEvent BerichtChangedEvent;
        public event DataSetChangedEvent KarweiChangedEvent;
		public event DataSetChangedEvent TransactieChangedEvent;
        public event DataSetChangedEvent KalenderChangedEvent;
		public event DataSetChangedEvent PopupShownChangedEvent;
		public event DataSetChangedEvent ZakgeldPeriodiekChangedEvent;

        /// <summary>
        /// Backing field for the shared instance, created on the first read of Instance and reused
        /// afterwards.
        /// </summary>
        private static BusinessLogic _instance = null;

        /// <summary>
        /// Private so that Instance is the only way to obtain an object.
        /// </summary>
        private BusinessLogic ()
		{
		}

        public static BusinessLogic Instance
        {
            get
            { 
                if (_instance == null)
                {
                    _instance = new BusinessLogic();
                }
                return _instance;
            }
        }

        //Profiel
        public Profiel CreateNewProfiel()
        {
            // Returns an unsaved object; it reaches the database only when passed to
            // UpdateProfiel.
            return new Profiel();
        }

        public Profiel GetProfiel(int id)
        {
            Profiel profiel = null; 
            using (var db = new Database(DatabasePath))
            {
                profiel = db.QueryProfiel(id);
            }
            return profiel;
        }

        public void UpdateProfiel(Profiel p)
        {
            using (var db = new Database(DatabasePath))
            { 
                // The write runs before the null check, and the event is raised only when p is not
                // null; fireChangedEvent then picks Insert or Update from p.Id and the row count.
                int result = db.UpdateProfiel(p);
				if (p != null) {
					fireChangedEvent(p.Id, result, typeof(Profiel), ProfielChangedEvent);
				}
            }
        }

        public List<Profiel> GetProfielen()
        {
			List<Profiel> profiel = null; 
            using (var db = new Database(DatabasePath))
            {
                profiel = db.QueryProfielen();
            }
            return profiel;
        }

        public List<Profiel> GetProfielenOuder()
        {
			List<Profiel> profiel = null; 
            using (var db = new Database(DatabasePath))
            {
                profiel = db.QueryProfielenOuder();
            }
            return profiel;
        }

        public List<Profiel> GetProfielenKind()
        {
			List<Profiel> profiel = null; 
            using (var db = new Database(DatabasePath))
            {
                profiel = db.QueryProfielenKind();
            }
            return profiel;
        }

        /// <summary>
        /// Removes every child record of the profile before the profile row itself. Each child
        /// delete opens its own Database while this one is still open, and each raises its own
        /// event, so listeners may receive many Delete events for one call.
        /// </summary>
        public void DeleteProfiel(Profiel p)
        {
            using (var db = new Database(DatabasePath))
            {
				List<Spaardoel> ListSpaardoelen = GetSpaardoelenVoorProfiel(p.Id);
				foreach (Spaardoel spaardoel in ListSpaardoelen) {
					DeleteSpaardoel(spaardoel);
				}
				List<Karwei> ListKarweien = GetKarweienVoorProfiel(p.Id);
				foreach (Karwei karwei in ListKarweien) {
					DeleteKarwei(karwei);
				}
				List<Transactie> ListTransacties = GetTransactiesVoorProfiel(p.Id);
				foreach (Transactie transactie in ListTransacties) {
					DeleteTransactie(transactie);
				}
				// Messages are fetched here directly through db and deleted with triggerEvent
				// false, so no Bericht event is raised for them.
				List<Bericht> berichten = db.QueryBerichten(0, p.Id);
				foreach (Bericht bericht in berichten) {
					DeleteBericht(bericht, false);
				}

				// GetZakgeldPeriodiek may return null when the profile has no setting;
				// DeleteZakgeldPeriodiek skips null.
				ZakgeldPeriodiek zakgeldPeriodiek = GetZakgeldPeriodiek (p.Id);
				DeleteZakgeldPeriodiek (zakgeldPeriodiek);
				
				int result = db.DeleteProfiel(p);
				// The profile event fires only when at least one row was removed.
				if (result > 0)
				{
					if (ProfielChangedEvent != null)
					{
						ProfielChangedEvent(typeof(Profiel), DatabaseAction.Delete);
					}
				}
            }
        }

        public bool GetPopupShown(string label, int id)
        {
            // Starts as true, but the value from QueryPopupShown always replaces it before
            // returning.
            bool popup = true; 
            using (var db = new Database(DatabasePath))
            {
                popup = db.QueryPopupShown(label, id);
            }
            return popup;
        }

        public void InsertPopupShown(PopupShown p)
        {
            using (var db = new Database(DatabasePath))
            { 
                int result = db.InsertPopupShown(p);
                // Unlike fireChangedEvent, a result of zero still counts as success and raises
                // Insert.
                if (result >= 0)
				{
                    if (PopupShownChangedEvent != null)
                    {
                        PopupShownChangedEvent(typeof(PopupShown), DatabaseAction.Insert);
                    }
                }
            }
        }

        public List<Profiel> GetHints()
        {
            List<Profiel> hints = null;
            using (var db = new Database(DatabasePath))
            {
                hints = db.QueryHints();
            }
            return hints;
        }

        //Spaardoel
        public Spaardoel CreateNewSpaardoel(int positie)
        {
            // Only the position is set; the goal is saved later through UpdateSpaardoel.
            return new Spaardoel() {positie = positie};
        }

        public Spaardoel GetSpaardoel(int id)
        {
			Spaardoel spaardoel = null;
            using (var db = new Database(DatabasePath))
            {
                spaardoel = db.QuerySpaardoel(id);
            }
            return spaardoel;
        }

        public void UpdateSpaardoel(Spaardoel p)
        {
            using (var db = new Database(DatabasePath))
            { 
                int result = db.UpdateSpaardoel(p);
                if (p != null) 
                {
					fireChangedEvent(p.Id, result, typeof(Spaardoel), SpaardoelChangedEvent);
                }
            }
        }

        public void DeleteSpaardoel(Spaardoel p)
        {
            //Delete the images on disk
            if (System.IO.File.Exists(p.foto + "_regular.png"))
            {
                System.IO.File.Delete(p.foto + "_regular.png");
            }
            if (System.IO.File.Exists(p.foto + "_border_normal.png"))
            {
                System.IO.File.Delete(p.foto + "_border_normal.png");
            }
            if (System.IO.File.Exists(p.foto + "_border_selected.png"))
            {
                System.IO.File.Delete(p.foto + "_border_selected.png");
            }
            using (var db = new Database(DatabasePath))
            {
                int result = db.DeleteSpaardoel(p);
				if (result > 0) {
                    if (SpaardoelChangedEvent != null)
                    {
                        SpaardoelChangedEvent(typeof(Spaardoel), DatabaseAction.Delete);
                    }
                }
            }
        }

        public List<Spaardoel> GetSpaardoelen(int max)
        {
			List<Spaardoel> spaardoelen = null; 
            using (var db = new Database(DatabasePath))
            {
                spaardoelen = db.QuerySpaardoelen(max);
            }
            return spaardoelen;
        }

		public List<Spaardoel> GetSpaardoelenVoorProfiel(int profielId)
		{
			List<Spaardoel> spaardoelen = null; 
			using (var db = new Database(DatabasePath))
			{
                spaardoelen = db.QuerySpaardoelenVoorProfiel(profielId);
			}

            // Sorted newest first by bereiktOp; the Gehaald and NogNietGehaald lists below are
            // returned in database order.
            spaardoelen = spaardoelen.OrderByDescending(o => o.bereiktOp.Ticks).ToList();

			return spaardoelen;
		}

		public List<Spaardoel> GetSpaardoelenGehaaldVoorProfiel(int profielId)
		{
			List<Spaardoel> spaardoelen = null; 
			using (var db = new Database(DatabasePath))
			{
				spaardoelen = db.QuerySpaardoelenGehaaldVoorProfiel(profielId);
			}
			return spaardoelen;
		}

		public List<Spaardoel> GetSpaardoelNogNietGehaaldVoorProfiel(int profielId)
		{
			List<Spaardoel> spaardoelen = null; 
			using (var db = new Database(DatabasePath))
			{
				spaardoelen = db.QuerySpaardoelenNogNietGehaaldVoorProfiel(profielId);
			}
			return spaardoelen;
		}

        //Bericht
		public List<Bericht> GetBerichten(int max, int profielId)
        {
            List<Bericht> berichten = new List<Bericht>();
            using (var db = new Database(DatabasePath))
            {
                // Unread messages are taken first, up to max, and read ones only fill the
                // remaining slots. For example, max 10 with 4 unread asks for 6 read; with 10 or
                // more unread no read messages are fetched.
                List<Bericht> berichtenOngelezen = db.QueryBerichtenOngelezen(max, profielId);
                List<Bericht> berichtenGelezen = null;
                if (berichtenOngelezen.Count < max)
                {
					berichtenGelezen = db.QueryBerichtenGelezen(max - berichtenOngelezen.Count, profielId);
                }
                berichten = new List<Bericht>();
                berichten.AddRange(berichtenOngelezen);
                if (berichtenGelezen != null)
                {
                    berichten.AddRange(berichtenGelezen);
                }

                // The merged list is re-sorted by send date, newest first, so unread messages are
                // not kept ahead of read ones.
                berichten = berichten.OrderByDescending(o => o.verzondenDatum.Ticks).ToList();
            }
            return berichten;
        }

		public List<Bericht> GetBerichtenGelezen(int max, int profielId)
		{
			List<Bericht> berichten = new List<Bericht>();
			using (var db = new Database(DatabasePath))
			{
				berichten = db.QueryBerichtenGelezen(max, profielId);
			}
			// Sorted in memory after the connection is closed, newest send date first.
			List<Bericht> result = berichten.OrderByDescending(o => o.verzondenDatum.Ticks).ToList();
			return result;
		}

		public List<Bericht> GetBerichtenOngelezen(int max, int profielId)
		{
			List<Bericht> berichten = new List<Bericht>();
			using (var db = new Database(DatabasePath))
			{
				berichten = db.QueryBerichtenOngelezen(max, profielId);
			}
			List<Bericht> result = berichten.OrderByDescending(o => o.verzondenDatum.Ticks).ToList();
			return result;
		}

		public int GetBerichtenAantalOngelezen(int profielId)
		{
			int count = 0;
			using (var db = new Database(DatabasePath))
			{
				count = db.QueryBerichtenAantalOngelezen(profielId);
			}
			return count;
		}

        public Bericht CreateBericht()
        {
            return new Bericht();
        }

        public void UpdateBericht(Bericht p, bool triggerEvent)
        {
            using (var db = new Database(DatabasePath))
            { 
                int result = db.UpdateBericht(p);
                // triggerEvent lets batch callers save many messages silently and raise a single
                // event afterwards.
                if (p != null && triggerEvent) 
                {
					fireChangedEvent(p.Id, result, typeof(Bericht), BerichtChangedEvent);
                }
            }
        }

        public void UpdateBerichtenAllesGelezen(int profielId)
        {
            // Passes 0 as max, the same value DeleteProfiel passes to QueryBerichten.
            List<Bericht> berichten = GetBerichtenOngelezen(0, profielId);
            foreach (Bericht bericht in berichten)
            {
                bericht.gelezen = true;
                // Each save is silent; the single event below replaces one event per message.
                UpdateBericht(bericht, false);
            }

            // An id of 1 and a result of 1 make fireChangedEvent raise Update without touching the
            // database.
            fireChangedEvent(1, 1, typeof(Bericht), BerichtChangedEvent);
        }

        public void UpdateBerichtenCounters()
        {
            // Raises a Bericht Update event with no database work, for callers that saved messages
            // silently.
            fireChangedEvent(1, 1, typeof(Bericht), BerichtChangedEvent);
        }

        public void DeleteBericht(Bericht p, bool triggerEvent)
        {
            using (var db = new Database(DatabasePath))
            {
                int result = db.DeleteBericht(p);
				if (result > 0) {
                    // Even when triggerEvent is false the row is still deleted; only the
                    // notification is skipped.
                    if (triggerEvent && BerichtChangedEvent != null)
                    {
                        BerichtChangedEvent(typeof(Bericht), DatabaseAction.Delete);
                    }
                }
            }
        }

        //Karwei
        public Karwei CreateNewKarwei()
        {
            return new Karwei();
        }

        public Karwei GetKarwei(int id)
        {
			Karwei karwei = null; 
            using (var db = new Database(DatabasePath))
            {
                karwei = db.QueryKarwei(id);
            }
            return karwei;
        }

        public void UpdateKarwei(Karwei p)
        {
            using (var db = new Database(DatabasePath))
            { 
                int result = db.UpdateKarwei(p);
                if (p != null) 
                {
					fireChangedEvent(p.Id, result, typeof(Karwei), KarweiChangedEvent);
                }
            }
        }

        public void DeleteKarwei(Karwei p)
        {
            //Delete the images on disk
            if (System.IO.File.Exists(p.foto + "_regular.png"))
            {
                System.IO.File.Delete(p.foto + "_regular.png");
            }
            if (System.IO.File.Exists(p.foto + "_border_normal.png"))
            {
                System.IO.File.Delete(p.foto + "_border_normal.png");
            }
            if (System.IO.File.Exists(p.foto + "_border_selected.png"))
            {
                System.IO.File.Delete(p.foto + "_border_selected.png");
            }
            if (!string.IsNullOrEmpty(p.eigenHandtekening) && System.IO.File.Exists(p.eigenHandtekening))
            {
                System.IO.File.Delete(p.eigenHandtekening);
            }
            if (!string.IsNullOrEmpty(p.metWieHandtekening) && System.IO.File.Exists(p.metWieHandtekening))
            {
                System.IO.File.Delete(p.metWieHandtekening);
            }
            using (var db = new Database(DatabasePath))
            {
                int result = db.DeleteKarwei(p);
				if (result > 0)
				{
                    if (KarweiChangedEvent != null)
                    {
                        KarweiChangedEvent(typeof(Karwei), DatabaseAction.Delete);
                    }
                }
            }
        }

        public List<Karwei> GetKarweien(int profielId)
		{
			List<Karwei> karwei = null;
            using (var db = new Database(DatabasePath))
            {
				karwei = db.QueryKarweien(profielId);
            }

            // GetKarweien and GetKarweienVoorProfiel both return newest bereiktOp first; the
            // Gehaald and NogNietGehaald lists are left in database order.
            karwei = karwei.OrderByDescending(o => o.bereiktOp.Ticks).ToList();

            return karwei;
		}

		public List<Karwei> GetKarweienVoorProfiel(int profielId)
		{
			List<Karwei> karwei = null;
			using (var db = new Database(DatabasePath))
			{
				karwei = db.QueryKarweienVoorProfiel(profielId);
			}

            karwei = karwei.OrderByDescending(o => o.bereiktOp.Ticks).ToList();

			return karwei;
		}

		public List<Karwei> GetKarweiNogNietGehaaldVoorProfiel(int profielId)
		{
			List<Karwei> karwei = null;
			using (var db = new Database(DatabasePath))
			{
				karwei = db.QueryKarweienNogNietGehaaldVoorProfiel(profielId);
			}
			return karwei;
		}

		public List<Karwei> GetKarweiGehaaldVoorProfiel(int profielId)
		{
			List<Karwei> karwei = null;
			using (var db = new Database(DatabasePath))
			{
				karwei = db.QueryKarweienGehaaldVoorProfiel(profielId);
			}
			return karwei;
		}

        //Transacties
        public Transactie CreateNewTransactie()
        {
            return new Transactie();
        }

        public Transactie GetTransactie(int id)
        {
            Transactie transactie = null;
            using (var db = new Database(DatabasePath))
            {
                transactie = db.QueryTransactie(id);
            }
            return transactie;
        }

        public void UpdateTransactie(Transactie t)
        {
            using (var db = new Database(DatabasePath))
            { 
                int result = db.UpdateTransactie(t);
                // The event is also checked here, although fireChangedEvent repeats that check.
                if (t != null && TransactieChangedEvent != null) 
                {
					fireChangedEvent(t.Id, result, typeof(Transactie), TransactieChangedEvent);
                }
            }
        }

		public List<Transactie> GetTransactiesVoorProfiel(int profielId)
		{
			List<Transactie> transactie = null; 
            using (var db = new Database(DatabasePath))
            {
                transactie = db.QueryTransactiesVoorProfiel(profielId);
            }

            // Newest bereiktOp first, matching the other per-profile lists.
            transactie = transactie.OrderByDescending(o => o.bereiktOp.Ticks).ToList();

            return transactie;
		}

        public void DeleteTransactie(Transactie p)
        {
            using (var db = new Database(DatabasePath))
            {
                int result = db.DeleteTransactie(p);
				if (result > 0)
				{
                    if (TransactieChangedEvent != null)
                    {
                        TransactieChangedEvent(typeof(Transactie), DatabaseAction.Delete);
                    }
                }
            }
        }

        //Kalender
        public Kalender CreateNewKalender()
        {
            return new Kalender();
        }

        public Kalender GetKalender(int id)
        {
			Kalender kalender = null; 
            using (var db = new Database(DatabasePath))
            {
                kalender = db.QueryKalender(id);
            }
            return kalender;
        }

        public void UpdateKalender(Kalender p)
        {
            using (var db = new Database(DatabasePath))
            { 
                int result = db.UpdateKalender(p);
                if (p != null && KalenderChangedEvent != null) 
                {
					fireChangedEvent(p.Id, result, typeof(Kalender), KalenderChangedEvent);
                }
            }
        }

        public List<Kalender> GetKalenderen(int profielId)
		{
			List<Kalender> kalender = null; 
            using (var db = new Database(DatabasePath))
            {
                kalender = db.QueryKalenderen(profielId);
            }
            return kalender;
		}

        public void DeleteKalender(Kalender p)
        {
            using (var db = new Database(DatabasePath))
            {
                int result = db.DeleteKalender(p);
                if (result > 0)
                {
                    if (KalenderChangedEvent != null)
                    {
                        KalenderChangedEvent(typeof(Kalender), DatabaseAction.Delete);
                    }
                }
            }
        }

        //Zakgeld Periodiek
        public ZakgeldPeriodiek CreateZakgeldPeriodiek(int profielId)
        {
            // The new object is bound to the given profile id; it is stored only through
            // UpdateZakgeldPeriodiek.
            return new ZakgeldPeriodiek(profielId);
        }

        public ZakgeldPeriodiek GetZakgeldPeriodiek(int profielId)
        {
            ZakgeldPeriodiek zakgeldPeriodiek = null;
            using (var db = new Database(DatabasePath))
            {
                zakgeldPeriodiek = db.QueryZakgeldPeriodiek(profielId);
            }
            return zakgeldPeriodiek;
        }

        public void DeleteZakgeldPeriodiek(ZakgeldPeriodiek zakgeldPeriodiek)
        {
			// A null setting, as DeleteProfiel may pass, is ignored without opening the database.
			if (zakgeldPeriodiek != null) {
				using (var db = new Database (DatabasePath)) {
					int result = db.DeleteZakgeldPeriodiek (zakgeldPeriodiek);
					if (result > 0 && ZakgeldPeriodiekChangedEvent != null) {
						ZakgeldPeriodiekChangedEvent (typeof(ZakgeldPeriodiek), DatabaseAction.Delete);
					}
				}
			}
        }

        public void UpdateZakgeldPeriodiek(ZakgeldPeriodiek zakgeldPeriodiek)
        {
			using (var db = new Database(DatabasePath))
			{
				int result = db.UpdateZakgeldPeriodiek(zakgeldPeriodiek);
				if (zakgeldPeriodiek != null && ZakgeldPeriodiekChangedEvent != null) 
				{
					fireChangedEvent(zakgeldPeriodiek.Id, result, typeof(ZakgeldPeriodiek), ZakgeldPeriodiekChangedEvent);
				}
			}
        }

		/// <summary>
		/// Runs the weekly catch-up for each profile returned by GetProfielenKind, and for every
		/// one of them even after one has succeeded. Because the per-profile messages are saved
		/// without events, a single Bericht Update event is raised at the end when anything was
		/// added. Returns true if at least one profile received a deposit.
		/// </summary>
		public bool UpdateZakgeldVoorIedereen(string message)
		{
			List<Profiel> profielenKind = Instance.GetProfielenKind();

			bool updated = false;

			if (profielenKind != null && profielenKind.Count > 0) {
				foreach (Profiel profiel in profielenKind) {
					bool result = UpdateZakgeldVoorProfiel(profiel.Id, message);

					if (result && !updated) {
						updated = true;
					}
				}

				if (updated) {
					UpdateBerichtenCounters ();
				}
			}

			return updated;
		}

		/// <summary>
		/// Returns false for a negative id, a profile with kind unset, or a profile without a
		/// ZakgeldPeriodiek. Deposits and messages are built in memory first and written only after
		/// the loop, together with the raised profile total and the advanced laatsteDatum, so the
		/// next call resumes from the last date paid.
		/// </summary>
		public bool UpdateZakgeldVoorProfiel(int userId, string message)
		{
            bool retVal = false;

			if (userId >= 0) {
				Profiel profiel = Instance.GetProfiel (userId);

				if (profiel.kind) {
					ZakgeldPeriodiek zakgeldPeriodiek = Instance.GetZakgeldPeriodiek (userId);

					if (zakgeldPeriodiek == null) {
						return false;
					}

					// weekdag is cast directly, so 0 is Sunday through 6 Saturday, following
					// DayOfWeek.
					DayOfWeek dayOfWeek = (DayOfWeek)zakgeldPeriodiek.weekdag;

					double addedMoney = 0;
					List<Transactie> transacties = new List<Transactie> ();
					List<Bericht> berichten = new List<Bericht> ();
					bool done = false;

					// Catches up on every missed week in one call. Each pass moves laatsteDatum on
					// to the next pay weekday, so the loop ends once the next date passes today. For
					// example, with the last payment three weeks ago on the pay weekday, three
					// deposits and three messages are made.
					while (!done) {
						DateTime nextDate = nextScheduledDate (zakgeldPeriodiek.laatsteDatum, DateTime.Now.Date, zakgeldPeriodiek.invoerDatum, dayOfWeek);

						// default(DateTime) from nextScheduledDate signals that no further date is
						// due.
						if (!nextDate.Equals (new DateTime ())) {
							Console.WriteLine ("add");
							Transactie transactie = Instance.CreateNewTransactie ();
							transactie.profielId = userId;

							// A deposit due today gets the current time, while back-dated ones
							// keep the scheduled date.
							if (nextDate.Date.Equals (DateTime.Now.Date)) {
								transactie.bereiktOp = DateTime.Now;
							} else {
								transactie.bereiktOp = nextDate;
							}

							transactie.bijaf = "bij";
							transactie.naam = "periodic_deposit";
							// Math.Abs keeps the amount positive whatever sign is stored, matching
							// the "bij" direction.
							transactie.waarde = Math.Abs (zakgeldPeriodiek.waarde);

							transacties.Add (transactie);

							Bericht bericht = Instance.CreateBericht ();
							bericht.bericht = message;
							bericht.profielId = userId;

							if (nextDate.Date.Equals (DateTime.Now.Date)) {
								bericht.verzondenDatum = DateTime.Now;
							} else {
								bericht.verzondenDatum = nextDate;
							}

							// The message image comes from the first profile returned by
							// GetProfielenOuder, if any; with none it is left unset.
							List<Profiel> profielenOuder = GetProfielenOuder ();

							if (profielenOuder.Count > 0) {
								Profiel profielOuder = profielenOuder [0];

								bericht.plaatje = profielOuder.foto;
							}

							berichten.Add (bericht);

							addedMoney += transactie.waarde;
							// Advancing laatsteDatum in memory makes the next pass ask for the
							// following week.
							zakgeldPeriodiek.laatsteDatum = nextDate;
						} else {
							done = true;
						}
					}

					if (transacties.Count > 0) {
						profiel.spaarpotTotaleWaarde = profiel.spaarpotTotaleWaarde + addedMoney;

						foreach (Transactie transactie in transacties) {
							// These are new objects, so their Id decides in fireChangedEvent
							// whether an Insert event is raised.
							Instance.UpdateTransactie (transactie);
						}

						foreach (Bericht bericht in berichten) {
							// Saved silently; UpdateZakgeldVoorIedereen raises one event
							// afterwards.
							Instance.UpdateBericht (bericht, false);
						}

						Instance.UpdateProfiel (profiel);
						Instance.UpdateZakgeldPeriodiek (zakgeldPeriodiek);
						retVal = true;
					}
				}
			}

            return retVal;          
		}

		/// <summary>
		/// Returns the next weekly pay date that is due, or default(DateTime) when nothing is due
		/// yet. default(DateTime) also marks lastDate as "never paid", so the first date is worked
		/// out from startDate and later ones are the first dayOfWeek after lastDate, 1 to 7 days on.
		/// </summary>
		private DateTime nextScheduledDate(DateTime lastDate, DateTime currentDate, DateTime startDate, DayOfWeek dayOfWeek)
		{
			DateTime nextDate;

			if (lastDate.Equals (new DateTime ())) {
				// For the first payment, a start date that already falls on the pay weekday is
				// used unchanged, time of day included.
				if (startDate.DayOfWeek == dayOfWeek) {
					nextDate = startDate;
				} else {
					int start = (int)startDate.DayOfWeek;
					int target = (int)dayOfWeek;

					// Adding 7 before the modulo keeps the result between 0 and 6. For example,
					// start Wednesday (3) and target Monday (1) gives (1 - 3 + 7) % 7 = 5, the
					// Monday five days later.
					int daysLeft = ((target - start) + 7) % 7;

					nextDate = startDate.AddDays (daysLeft).Date;
				}
			} else {
				// The +6, %7 and +1 give a step of 1 to 7 days, never 0. For example, last Friday
				// (5) with target Monday (1) gives (1 - 5 + 6) % 7 + 1 = 3; last Monday with
				// target Monday gives 7.
				nextDate = lastDate.AddDays (((int)dayOfWeek - (int)lastDate.DayOfWeek + 6) % 7 + 1);
			}

            // currentDate is passed as midnight today, so a candidate today with a later time of
            // day is not yet due. The second test returns an unpaid start date on the pay weekday
            // even when it lies after currentDate.
            if (nextDate.Ticks <= currentDate.Ticks || lastDate.Equals(new DateTime()) && nextDate.Equals(startDate))
            {
                return nextDate;
            }

            return new DateTime();
		}

		/// <summary>
		/// An id of -1 with a result of zero or more counts as an insert; an id of zero or more
		/// needs a positive result to count as an update. Any other pair, or no subscribers, raises
		/// nothing.
		/// </summary>
		private void fireChangedEvent(int id, int result, Type type, DataSetChangedEvent eventToFire) {
			if (eventToFire == null) {
				return;
			}

			if (id == -1 && result >= 0)
			{
				eventToFire(type, DatabaseAction.Insert);
			}
			else if (id >= 0 && result > 0)
			{
				eventToFire(type, DatabaseAction.Update);
			}
		}
    }
}
