// Stand-in for Android.Provider.MediaStore and the content resolver: the device's pictures are
// the PNG and JPEG files in $HOME/Pictures, numbered 1, 2 ... in name order.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Database;
using Android.Graphics;
using Android.Media;

namespace Android.Provider
{
    public enum ThumbnailKind
    {
        MiniKind = 1,
        FullScreenKind = 2,
        MicroKind = 3
    }

    public static class MediaStore
    {
        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/images/media");
            }

            public static class Thumbnails
            {
                /// <summary>A 96 x 96 (micro) or 512 x 384 (mini) thumbnail of picture origId, not turned.</summary>
                public static Bitmap GetThumbnail(Android.Content.ContentResolver cr, long origId, ThumbnailKind kind, BitmapFactory.Options options)
                {
                    var picture = Pictures.All().FirstOrDefault(p => p.Id == origId);
                    Bitmap bitmap = picture == null ? null : BitmapFactory.DecodeFile(picture.Path);
                    if (bitmap == null)
                    {
                        return null;
                    }
                    // The options argument is ignored in this stub, whereas Android decodes the
                    // thumbnail with the given options.
                    return kind == ThumbnailKind.MicroKind ? Bitmap.CreateScaledBitmap(bitmap, 96, 96, true) : Bitmap.CreateScaledBitmap(bitmap, 512, 384, true);
                }
            }
        }
    }

    internal sealed class Pictures
    {
        public long Id;
        public string Path;
        public int Orientation;

        public static List<Pictures> All()
        {
            string dir = System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? ".", "Pictures");
            if (!Directory.Exists(dir))
            {
                return new List<Pictures>();
            }
            string[] files = Directory.GetFiles(dir)
                .Where(f => new[] { ".png", ".jpg", ".jpeg" }.Contains(System.IO.Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => f, StringComparer.Ordinal).ToArray();
            return files.Select((f, i) => new Pictures { Id = i + 1, Path = f, Orientation = Degrees(new ExifInterface(f).GetAttributeInt(ExifInterface.TagOrientation, 1)) }).ToList();
        }

        private static int Degrees(int exif) => exif == 6 ? 90 : exif == 3 ? 180 : exif == 8 ? 270 : 0;
    }
}

namespace Android.Content
{
    using Android.Provider;

    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();

        /// <summary>The media store's pictures (_id, _data, orientation), all or the one a uri names.</summary>
        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            string images = MediaStore.Images.Media.ExternalContentUri.ToString();
            string u = uri.ToString();
            // In this stub selection, selectionArgs and sortOrder are ignored, unlike Android's
            // media provider, which filters and orders rows by them; rows here always come in
            // file-name order.
            if (!u.StartsWith(images))
            {
                return null;
            }
            var pictures = Pictures.All();
            if (u.Length > images.Length)
            {
                long id = long.Parse(u.Substring(images.Length + 1));
                pictures = pictures.Where(p => p.Id == id).ToList();
            }
            string[] columns = projection ?? new[] { "_id", "_data", "orientation" };
            // A projection column this stub does not know gives null in every row, whereas
            // Android's media provider throws for an unknown column.
            var rows = pictures.Select(p => columns.Select(c => c == "_id" ? (object)p.Id : c == "_data" ? p.Path : c == "orientation" ? (object)p.Orientation : null).ToArray()).ToList();
            return new MatrixCursor(columns, rows);
        }
    }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        int Count { get; }
        int Position { get; }
        bool MoveToFirst();
        bool MoveToNext();
        bool MoveToPosition(int position);
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        int GetInt(int columnIndex);
        long GetLong(int columnIndex);
        string GetString(int columnIndex);
        void Close();
    }

    public class MatrixCursor : Java.Lang.Object, ICursor
    {
        private readonly string[] _columns;
        private readonly List<object[]> _rows;

        public MatrixCursor(string[] columns, List<object[]> rows)
        {
            _columns = columns;
            _rows = rows;
        }

        public int Count => _rows.Count;
        public int Position { get; private set; } = -1;

        public bool MoveToPosition(int position)
        {
            Position = Math.Max(-1, Math.Min(position, _rows.Count));
            return Position >= 0 && Position < _rows.Count;
        }

        public bool MoveToFirst() => MoveToPosition(0);
        public bool MoveToNext() => MoveToPosition(Position + 1);
        public int GetColumnIndex(string columnName) => Array.IndexOf(_columns, columnName);

        public int GetColumnIndexOrThrow(string columnName)
        {
            int index = GetColumnIndex(columnName);
            if (index < 0)
            {
                throw new Java.Lang.IllegalArgumentException("column '" + columnName + "' does not exist");
            }
            return index;
        }

        private object Value(int column)
        {
            if (Position < 0 || Position >= _rows.Count)
            {
                throw new CursorIndexOutOfBoundsException("Index " + Position + " requested, with a size of " + _rows.Count);
            }
            return _rows[Position][column];
        }

        public int GetInt(int columnIndex) => Convert.ToInt32(Value(columnIndex) ?? 0);
        public long GetLong(int columnIndex) => Convert.ToInt64(Value(columnIndex) ?? 0);
        public string GetString(int columnIndex) => Value(columnIndex)?.ToString();

        public void Close()
        {
        }

        public new void Dispose()
        {
        }
    }

    public class CursorIndexOutOfBoundsException : Java.Lang.RuntimeException
    {
        public CursorIndexOutOfBoundsException(string message) : base(message)
        {
        }
    }
}
