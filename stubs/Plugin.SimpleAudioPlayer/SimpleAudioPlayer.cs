// Stand-in for Plugin.SimpleAudioPlayer: the phone's speaker. This host has none; a loaded clip
// is kept, and playing it ends at once with PlaybackEnded, which the console host shows.
using System;
using System.IO;

namespace Plugin.SimpleAudioPlayer {
    public interface ISimpleAudioPlayer {
        event EventHandler PlaybackEnded;
        bool Load(Stream audioStream);
        void Play();
    }

    public static class CrossSimpleAudioPlayer {
        public static ISimpleAudioPlayer Current { get; } = new SimpleAudioPlayer();
    }

    class SimpleAudioPlayer : ISimpleAudioPlayer {
        byte[] clip;

        public event EventHandler PlaybackEnded;

        public bool Load(Stream audioStream) {
            clip = null;
            if(audioStream == null)
                return false;
            using(var memory = new MemoryStream()) {
                audioStream.CopyTo(memory);
                clip = memory.ToArray();
            }
            return true;
        }
        public void Play() {
            if(clip == null || clip.Length == 0)
                return;
            PlaybackEnded?.Invoke(this, EventArgs.Empty);
        }
    }
}
