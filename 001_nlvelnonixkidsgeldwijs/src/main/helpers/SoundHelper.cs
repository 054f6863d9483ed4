/*
 * Wraps one SoundPool. LoadSound maps each SoundIDS value to a raw resource and keeps the pool's
 * sound id, PlaySound starts a stream from that id and remembers the stream per sound, and
 * StopSound stops the remembered stream. A sound must be loaded before it can play, and each sound
 * is loaded at most once.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Media;

namespace nl.velnonix.kidsgeldwijs.main.helpers
{
    /// <summary>
    /// Plays the app's short sounds. A sound is loaded from its raw resource before it can be
    /// played.
    /// </summary>
    public class SoundHelper
    {
        private Context context;
        private SoundPool soundPool;
        /// <summary>
        /// Holds the pool's sound id for each sound, filled by LoadSound.
        /// </summary>
        private Dictionary<SoundIDS, int> loadedSounds = new Dictionary<SoundIDS, int>();
        /// <summary>
        /// Holds the latest stream id per sound; a second PlaySound of the same sound replaces the
        /// entry, so StopSound then stops only the newer stream.
        /// </summary>
        private Dictionary<SoundIDS, int> playingStreams = new Dictionary<SoundIDS, int>();

        public SoundHelper(Context context)
        {
            this.context = context;
            // Allows up to five streams at once on the music stream; the last argument is the
            // sample-rate quality.
            soundPool = new SoundPool(5, Stream.Music, 0);
        }

        public void LoadSound(SoundIDS id)
        {
            if (!loadedSounds.ContainsKey(id))
            {
                // Passes 1 as the load priority.
                loadedSounds[id] = soundPool.Load(context, GetRawResource(id), 1);
            }
        }

        /// <summary>
        /// A sound that was not loaded does not play.
        /// </summary>
        public void PlaySound(SoundIDS id)
        {
            int soundId;
            if (loadedSounds.TryGetValue(id, out soundId))
            {
                // Plays at full volume on both channels with priority 1, no loop (0) and normal
                // rate (1f).
                playingStreams[id] = soundPool.Play(soundId, 1f, 1f, 1, 0, 1f);
            }
        }

        public void StopSound(SoundIDS id)
        {
            int streamId;
            if (playingStreams.TryGetValue(id, out streamId))
            {
                soundPool.Stop(streamId);
                // Removing the entry makes a second StopSound do nothing.
                playingStreams.Remove(id);
            }
        }

        private static int GetRawResource(SoundIDS id)
        {
            switch (id)
            {
                case SoundIDS.DragCoinId: return Resource.Raw.coindrop4;
                case SoundIDS.DragPaperId: return Resource.Raw.paperpick;
                case SoundIDS.CoinBackId: return Resource.Raw.back;
                case SoundIDS.CoinDropId: return Resource.Raw.coindrop3;
                case SoundIDS.SaveGoalReachedId: return Resource.Raw.spaardoelgehaald;
                case SoundIDS.WisselId: return Resource.Raw.wissel;
                case SoundIDS.CameraClick: return Resource.Raw.camera;
                case SoundIDS.Pin: return Resource.Raw.pin;
                case SoundIDS.WrongPin: return Resource.Raw.wrong;
                case SoundIDS.GoodPin: return Resource.Raw.open;
                case SoundIDS.DoorOpen: return Resource.Raw.dooropen;
                case SoundIDS.DoorClose: return Resource.Raw.doorclose;
                case SoundIDS.WriteSignature: return Resource.Raw.signature;
                case SoundIDS.TogglePin: return Resource.Raw.toggle_pin;
                case SoundIDS.PaperDropId:
                // Any value without its own case, PaperDropId included, plays the paper drop
                // sound.
                default: return Resource.Raw.paperdrop;
            }
        }
    }
}
