/*
 * Wraps one SQLite connection and serves as the data layer for profiles, savings goals, messages,
 * chores, calendar entries, transactions, shown popups and periodic pocket money. The constructor
 * creates all eight tables before any query can run. Callers read records through the Query
 * methods and write them through Update methods, which insert when the object's Id is negative and
 * update otherwise. Most list queries load a whole table into memory and then filter and sort with
 * LINQ to Objects, usually putting the highest Id first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace Jeugdsparen_Common
{
    /// <summary>
    /// The connection itself is the database object, so callers can use this class's helpers and
    /// the inherited sqlite-net methods on the same connection.
    /// </summary>
    public class Database : SQLiteConnection
    {
        public Database(string dbpath) : base(dbpath)
        {
            // Tables must exist before any Table<T>() or Insert call, so they are created here as
            // part of construction and not on first use.
            Initialize();
        }
        private void Initialize()
        {
            CreateTable<Profiel>();
            CreateTable<Spaardoel>();
            CreateTable<Bericht>();
            CreateTable<Karwei>();
            CreateTable<Kalender>();
            CreateTable<Transactie>();
            CreateTable<PopupShown>();
            CreateTable<ZakgeldPeriodiek>();
        }

        /// <summary>
        /// Returns true when at least one row matches both the popup label and the profile Id, and
        /// false when none does. Callers can use it to show a popup only once per profile, paired
        /// with InsertPopupShown.
        /// </summary>
        public Boolean QueryPopupShown(string label, int id)
        {
            var query =
                from p in Table<PopupShown>()
                where p.profielId == id && p.popupLabel == label
                select p;
            var result = query.FirstOrDefault();
            if (result != null) return true;
            return false;

        }

        /// <summary>
        /// Returns the value from sqlite-net's Insert. This method adds no duplicate check, so a
        /// second call with the same label and profile adds another row, and QueryPopupShown still
        /// returns true.
        /// </summary>
        public int InsertPopupShown(PopupShown p) {

            return Insert(p);
        }

        /// <summary>
        /// Returns null when no profile has this Id, so callers must check before use.
        /// </summary>
        public Profiel QueryProfiel(int id)
        {
            var query =
                from p in Table<Profiel>()
                where p.Id == id
				select p;
            return (query.FirstOrDefault());			
        }

        public List<Profiel> QueryProfielen()
        {
            var list = Table<Profiel>().ToList();
            // Sorting by descending Id puts the most recently inserted profiles first, assuming
            // Ids grow with each insert.
            var sortedlist = list.OrderByDescending(p => p.Id).ToList ();
            return sortedlist;
        }
        public List<Profiel> QueryProfielenOuder()
        {
            var list = Table<Profiel>().ToList();
            var sortedlist = list.OrderByDescending(p => p.Id).ToList();
            // Sorting happens before filtering, so the returned parents keep the newest-first
            // order.
            var query =
                from p in sortedlist
                where p.ouder == true
                select p;
            return query.ToList();
        }
        public List<Profiel> QueryProfielenKind()
        {
            var list = Table<Profiel>().ToList();
            var sortedlist = list.OrderByDescending(p => p.Id).ToList();
            var query =
                from p in sortedlist
                where p.kind == true
                select p;
            return query.ToList();
        }

        /// <summary>
        /// Despite the name, this returns profiles and not hint records: it gives every profile
        /// whose hints flag is set, newest first.
        /// </summary>
        public List<Profiel> QueryHints()
        {
            var list = Table<Profiel>().ToList();
            var sortedlist = list.OrderByDescending(p => p.Id).ToList();
            var query =
                from p in sortedlist
                where p.hints == true
                select p;
            return query.ToList();
        }

        /// <summary>
        /// The sign of Id picks the operation. For example, Id -1 is inserted, while Id 0 or 7 goes
        /// to Update, which targets the row with that primary key. New objects must therefore carry
        /// a negative Id before their first save.
        /// </summary>
        public int UpdateProfiel(Profiel p) {
            if (p.Id < 0)
            {
                return Insert(p);
            }
            return Update(p);
        }
        public int DeleteProfiel (Profiel p) { 
            return Delete(p);
        }

        public Spaardoel QuerySpaardoel(int id)
        {
            var query =
                from p in Table<Spaardoel>()
                where p.Id == id
                select p;
            return (query.FirstOrDefault());
        }

        /// <summary>
        /// A max of 0 means no limit. For example, max 3 with goals numbered 1 to 5 returns goals
        /// 5, 4 and 3, while max 0 returns all five.
        /// </summary>
        public List<Spaardoel> QuerySpaardoelen(int max)
        {
            var list = Table<Spaardoel>().ToList();
            var sortedlist = list.OrderByDescending(p => p.Id).ToList();
            if (max != 0)
            {
                var query = sortedlist.Take(max).ToList();
                return query;
            }
            else
            {
                return sortedlist;
            }
        }

        public List<Spaardoel> QuerySpaardoelenVoorProfiel(int id)
        {
            var list = Table<Spaardoel>().ToList();
            var lijst = list.Where(p => p.profielId == id).ToList();
            // OrderBy on a bool puts false before true, so unreached goals come first. The sort is
            // stable, so each group keeps the table's order.
            var query = lijst.OrderBy(p => p.spaardoelBereikt).ToList();
            return query;
        }


        public List<Spaardoel> QuerySpaardoelenGehaaldVoorProfiel(int id)
        {
            var list = Table<Spaardoel>().ToList();
            var lijst = list.Where(p => p.profielId == id).ToList();
            var sublijst = lijst.Where(p => p.spaardoelBereikt == true).ToList();
            // Apart from the table's own order, no sort is applied before Take, so this returns at
            // most the first 21 reached goals in the order the table yields them.
            var query = sublijst.Take(21).ToList();
            return query;
        }

        public List<Spaardoel> QuerySpaardoelenNogNietGehaaldVoorProfiel(int id)
        {
            var list = Table<Spaardoel>().ToList();
            var lijst = list.Where(p => p.profielId == id).ToList();
            var query = lijst.Where(p => p.spaardoelBereikt == false).ToList();
            return query;
        }

        public int UpdateSpaardoel(Spaardoel p)
        {
            if (p.Id < 0)
            {
                return Insert(p);
            }
            return Update(p);
        }
        public int DeleteSpaardoel(Spaardoel p)
        {
            return Delete(p);
        }

        /// <summary>
        /// As with the savings goals, a max of 0 returns every message for the profile. Otherwise
        /// it returns the max newest, by descending Id.
        /// </summary>
        public List<Bericht> QueryBerichten(int max, int profielId)
        {
            var list = Table<Bericht>().ToList();
            var lijst = list.Where(p => p.profielId == profielId).ToList();
            if (max != 0)
            {
                var query = lijst.OrderByDescending(p => p.Id).Take(max).ToList();
                return query;
            }
            else
            {
                var query = lijst.OrderByDescending(p => p.Id).ToList();
                return query;
            }
        }

        public List<Bericht> QueryBerichtenGelezen(int max, int profielId) {
            var list = Table<Bericht>().ToList();
            var lijst = list.Where(p => p.profielId == profielId).ToList();
            if (max != 0)
            {
                var query = lijst.Where(p => p.gelezen == true).OrderByDescending(p => p.Id).Take(max).ToList();
                return query;
            }
            else
            {
                var query = lijst.Where(p => p.gelezen == true).OrderByDescending(p => p.Id).ToList();
                return query;
            }
        }
        public List<Bericht> QueryBerichtenOngelezen(int max, int profielId)
        {
            var list = Table<Bericht>().ToList();
            var lijst = list.Where(p => p.profielId == profielId).ToList();
            if (max != 0)
            {
                // Unlike the read-message query, no ordering is applied here, so unread messages
                // come in table order and Take keeps the first max of them.
                var query = lijst.Where(p => p.gelezen == false).Take(max).ToList();
                return query;
            }
            else
            {
                var query = lijst.Where(p => p.gelezen == false).ToList();
                return query;
            }
        }

        /// <summary>
        /// Counts in memory after loading the whole table. The result is the same as the length of
        /// QueryBerichtenOngelezen(0, profielId).
        /// </summary>
        public int QueryBerichtenAantalOngelezen(int profielId)
        {
            var list = Table<Bericht>().ToList();
            var lijst = list.Where(p => p.profielId == profielId).ToList();
            var sublijst = lijst.Where(p => p.gelezen == false).ToList();
            return sublijst.Count;
        }


        public int UpdateBericht(Bericht p)
        {
            if (p.Id < 0)
            {
                return Insert(p);
            }
            return Update(p);
        }
        public int DeleteBericht(Bericht p)
        {
            return Delete(p);
        }
        public Karwei QueryKarwei(int id)
        {
            var query =
                from p in Table<Karwei>()
                where p.Id == id
                select p;
            return (query.FirstOrDefault());
        }

        public List<Karwei> QueryKarweien(int profielId)
        {
            var list = Table<Karwei>().ToList();
            var lijst = list.Where(p => p.profielId == profielId).ToList();
            // Chores for one profile, newest first. There is no limit and no filter on completion.
            return lijst.OrderByDescending(p => p.Id).ToList();
        }

        public List<Karwei> QueryKarweienVoorProfiel(int id)
        {
            var list = Table<Karwei>().ToList();
            var lijst = list.Where(p => p.profielId == id).ToList();
            // Incomplete chores come first because false sorts before true, and within each group
            // the table order is kept.
            var query = lijst.OrderBy(p => p.karweiBereikt).ToList();
            return query;
        }

        public List<Karwei> QueryKarweienNogNietGehaaldVoorProfiel(int id)
        {
            var list = Table<Karwei>().ToList();
            var lijst = list.Where(p => p.profielId == id).ToList();
            var sublijst = lijst.Where(p => p.karweiBereikt == false).OrderByDescending(p => p.Id).ToList();
            return sublijst;
        }

        public List<Karwei> QueryKarweienGehaaldVoorProfiel(int id)
        {
            var list = Table<Karwei>().ToList();
            var lijst = list.Where(p => p.profielId == id).ToList();
            var sublijst = lijst.Where(p => p.karweiBereikt == true).OrderByDescending(p => p.Id).ToList();
            // Sorting comes before Take, so this returns the 15 most recent completed chores. With
            // 20 completed chores numbered 1 to 20, the result is 20 down to 6.
            return sublijst.Take(15).ToList();
        }

        public int UpdateKarwei(Karwei p)
        {
            if (p.Id < 0)
            {
                return Insert(p);
            }
            return Update(p);
        }
        public int DeleteKarwei(Karwei p)
        {
            return Delete(p);
        }


        public Kalender QueryKalender(int id)
        {
            var query =
                from p in Table<Kalender>()
                where p.Id == id
                select p;
            return (query.FirstOrDefault());
        }

        /// <summary>
        /// Calendar entries for one profile, ordered by descending Id, with no limit.
        /// </summary>
        public List<Kalender> QueryKalenderen(int profielId)
        {
            var list = Table<Kalender>().ToList();
            var lijst = list.Where(p => p.profielId == profielId).ToList();
            return lijst.OrderByDescending(p => p.Id).ToList();
        }


        public int UpdateKalender(Kalender p)
        {
            if (p.Id < 0)
            {
                return Insert(p);
            }
            return Update(p);
        }
        public int DeleteKalender(Kalender p)
        {
            return Delete(p);
        }

        public Transactie QueryTransactie(int id)
        {
            var query =
                from p in Table<Transactie>()
                where p.Id == id
                select p;
            return (query.FirstOrDefault());
        }

        public List<Transactie> QueryTransactiesVoorProfiel(int id)
        {
            var list = Table<Transactie>().ToList();
            // Ordering before Take(25) makes the result the 25 newest transactions for the
            // profile, not an arbitrary 25.
            var lijst = list.Where(t => t.profielId == id).OrderByDescending(t => t.Id).ToList();
            var query = lijst.Take(25).ToList();
            return query;
        }

        public int UpdateTransactie(Transactie t)
        {
            if (t.Id < 0)
            {
                return Insert(t);
            }
            return Update(t);
        }
        public int DeleteTransactie(Transactie p)
        {
            return Delete(p);
        }

        /// <summary>
        /// Looks up by profile Id, not by the record's own Id. If a profile has several rows, only
        /// the first in table order is returned, and null is returned when there are none.
        /// </summary>
        public ZakgeldPeriodiek QueryZakgeldPeriodiek(int profielId)
        {
            var query =
                from p in Table<ZakgeldPeriodiek>()
                where p.profielId == profielId
                select p;
            return query.FirstOrDefault();
        }

        public int DeleteZakgeldPeriodiek(ZakgeldPeriodiek p)
        {
            return Delete(p);
        }

        /// <summary>
        /// Uses the same negative-Id rule as the other Update methods. Inserting a second record
        /// for a profile that already has one would leave QueryZakgeldPeriodiek returning only the
        /// first.
        /// </summary>
        public int UpdateZakgeldPeriodiek(ZakgeldPeriodiek p)
        {
            if (p.Id < 0)
            {
                return Insert(p);
            }
            return Update(p);
        }
    }
}
