// Stand-in for Plugin.SimpleAudioPlayer: the phone's speaker. This host has none; a loaded clip
// is kept and Play marks it as playing.
using System.IO;

namespace Plugin.SimpleAudioPlayer {
    public interface ISimpleAudioPlayer {
        bool IsPlaying { get; }
        bool Load(Stream audioStream);
        void Play();
    }

    public static class CrossSimpleAudioPlayer {
        public static ISimpleAudioPlayer Current { get; } = new SimpleAudioPlayer();
    }

    class SimpleAudioPlayer : ISimpleAudioPlayer {
        byte[] clip;

        public bool IsPlaying { get; private set; }

        public bool Load(Stream audioStream) {
            IsPlaying = false;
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
            IsPlaying = clip != null && clip.Length > 0;
        }
    }
}
