// Stand-in for Android.Media: the device has no speaker, so a sound that starts prints
// "sound: <raw resource name>"; ExifInterface reads the orientation tag of a JPEG file.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;

namespace Android.Media
{
    public enum Stream
    {
        Music = 3
    }

    internal static class Speaker
    {
        public static void Play(int resId)
        {
            StandIn.Device.Current?.Print("sound: " + Android.Content.Res.Resources.App.GetResourceEntryName(resId));
        }
    }

    public class MediaPlayer : Java.Lang.Object
    {
        private readonly int _resId;

        private MediaPlayer(int resId)
        {
            _resId = resId;
        }

        public static MediaPlayer Create(Context context, int resid)
        {
            context.Resources.FilePath(resid);
            return new MediaPlayer(resid);
        }

        /// <summary>
        /// Looping has no effect in this stub: Start prints the sound once, while Android repeats
        /// playback until it is stopped.
        /// </summary>
        public bool Looping { get; set; }
        public bool IsPlaying { get; private set; }

        public void Start()
        {
            if (!IsPlaying)
            {
                IsPlaying = true;
                Speaker.Play(_resId);
            }
        }

        public void Pause() => IsPlaying = false;
        /// <summary>
        /// Start works again right after Stop in this stub, while Android's MediaPlayer must be
        /// prepared again after stop before it can start.
        /// </summary>
        public void Stop() => IsPlaying = false;
        public void Release() => IsPlaying = false;
    }

    /// <summary>Short sounds loaded from raw resources and played by id.</summary>
    public class SoundPool : Java.Lang.Object
    {
        private readonly Dictionary<int, int> _sounds = new Dictionary<int, int>();
        private readonly HashSet<int> _playing = new HashSet<int>();
        private int _next = 1;

        /// <summary>
        /// All three arguments are ignored in this stub, so it sets no limit on streams.
        /// </summary>
        public SoundPool(int maxStreams, Stream streamType, int srcQuality)
        {
        }

        public int Load(Context context, int resId, int priority)
        {
            context.Resources.FilePath(resId);
            int id = _next++;
            _sounds[id] = resId;
            return id;
        }

        /// <summary>Plays a loaded sound and returns its stream id (the sound id here), or 0 for an unknown one.</summary>
        public int Play(int soundID, float leftVolume, float rightVolume, int priority, int loop, float rate)
        {
            // Volumes, priority, loop count and rate are ignored in this stub; a sound with a
            // nonzero loop count still prints only once.
            if (!_sounds.TryGetValue(soundID, out int resId))
            {
                return 0;
            }
            _playing.Add(soundID);
            Speaker.Play(resId);
            return soundID;
        }

        public void Stop(int streamID)
        {
            _playing.Remove(streamID);
        }

        public void Release()
        {
            _sounds.Clear();
        }
    }

    /// <summary>The EXIF tags of a JPEG file; any other or missing file has none.</summary>
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";

        private readonly Dictionary<string, int> _tags = new Dictionary<string, int>();

        public ExifInterface(string filename)
        {
            try
            {
                int? orientation = ReadOrientation(File.ReadAllBytes(filename));
                if (orientation.HasValue)
                {
                    _tags[TagOrientation] = orientation.Value;
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        public int GetAttributeInt(string tag, int defaultValue)
        {
            return _tags.TryGetValue(tag, out int value) ? value : defaultValue;
        }

        /// <summary>Tag 0x0112 of IFD0 in the JPEG's APP1 Exif segment.</summary>
        internal static int? ReadOrientation(byte[] jpeg)
        {
            if (jpeg.Length < 4 || jpeg[0] != 0xFF || jpeg[1] != 0xD8)
            {
                return null;
            }
            int pos = 2;
            while (pos + 4 <= jpeg.Length && jpeg[pos] == 0xFF)
            {
                int marker = jpeg[pos + 1];
                int length = jpeg[pos + 2] << 8 | jpeg[pos + 3];
                if (marker == 0xE1 && pos + 10 <= jpeg.Length && jpeg[pos + 4] == 'E' && jpeg[pos + 5] == 'x' && jpeg[pos + 6] == 'i' && jpeg[pos + 7] == 'f')
                {
                    int tiff = pos + 10;
                    bool little = jpeg[tiff] == 'I';
                    int U16(int at) => little ? jpeg[at] | jpeg[at + 1] << 8 : jpeg[at] << 8 | jpeg[at + 1];
                    int U32(int at) => little ? U16(at) | U16(at + 2) << 16 : U16(at) << 16 | U16(at + 2);
                    int ifd = tiff + U32(tiff + 4);
                    int count = U16(ifd);
                    for (int i = 0; i < count; i++)
                    {
                        int entry = ifd + 2 + i * 12;
                        if (U16(entry) == 0x0112)
                        {
                            return U16(entry + 8);
                        }
                    }
                    return null;
                }
                if (marker == 0xDA)
                {
                    break;
                }
                pos += 2 + length;
            }
            return null;
        }
    }
}
