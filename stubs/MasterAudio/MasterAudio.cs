// Stand-in for Dark Tonic's MasterAudio: no sound, it keeps which sounds and which playlist play.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class PlaylistController : MonoBehaviour
    {
        public enum PlaylistStates { NotInScene, Stopped, Playing }
        public PlaylistStates PlaylistState = PlaylistStates.Stopped;
        public string PlaylistName;
        public int clipIndex;
    }

    /// <summary>The audio object; it is made on first use and kept across scenes.</summary>
    public class MasterAudio : MonoBehaviour
    {
        public readonly HashSet<string> playingSounds = new HashSet<string>();
        static MasterAudio instance;

        public static MasterAudio Instance
        {
            get
            {
                if (!instance)
                {
                    instance = new GameObject("MasterAudio").AddComponent<MasterAudio>();
                    instance.gameObject.AddComponent<PlaylistController>();
                    DontDestroyOnLoad(instance);
                }
                return instance;
            }
        }
        public static PlaylistController OnlyPlaylistController { get { return Instance.GetComponent<PlaylistController>(); } }

        public static void PlaySound(string sType) { Instance.playingSounds.Add(sType); }
        public static void StopAllOfSound(string sType) { Instance.playingSounds.Remove(sType); }
        public static void StartPlaylist(string playlistName)
        {
            OnlyPlaylistController.PlaylistName = playlistName;
            OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Playing;
        }
        public static void ChangePlaylistByName(string playlistName, bool playFirstClip = true)
        {
            OnlyPlaylistController.PlaylistName = playlistName;
            if (playFirstClip) StartPlaylist(playlistName);
        }
        public static void StopAllPlaylists() { OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Stopped; }
        /// <summary>
        /// Picks an index from 0 to 9 whatever the playlist holds; the real MasterAudio chooses
        /// among the current playlist's clips.
        /// </summary>
        public static void TriggerRandomPlaylistClip() { OnlyPlaylistController.clipIndex = Random.Range(0, 10); }
    }
}
