// Stand-in for Master Audio (DarkTonic.MasterAudio): nothing is played; sounds and playlists are
// recorded so the game's audio calls can be observed. PlaylistController is the scene's playlist
// player, which starts its playlist when the scene starts.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        /// <summary>Every sound group asked to play, in order.</summary>
        public static readonly List<string> PlayedSounds = new List<string>();
        /// <summary>Sound groups started with PlaySound and not yet stopped or faded out.</summary>
        public static readonly List<string> PlayingSounds = new List<string>();
        public static string CurrentPlaylist;

        static MasterAudio() => Engine.Resetting += () => { PlayedSounds.Clear(); PlayingSounds.Clear(); CurrentPlaylist = null; };

        public static void PlaySoundAndForget(string sType) => PlayedSounds.Add(sType);

        public static void PlaySound(string sType)
        {
            PlayedSounds.Add(sType);
            PlayingSounds.Add(sType);
        }

        public static void StopAllOfSound(string sType) => PlayingSounds.RemoveAll(s => s == sType);
        public static void FadeOutAllOfSound(string sType, float fadeTime) => StopAllOfSound(sType);
        public static void StartPlaylist(string playlistName) => CurrentPlaylist = playlistName;

        public static void StopEverything()
        {
            PlayingSounds.Clear();
            CurrentPlaylist = null;
        }
    }

    public class PlaylistController : MonoBehaviour
    {
        public string startPlaylistName;

        void Start() => MasterAudio.StartPlaylist(startPlaylistName);
    }
}
