// Stand-in for the support library Valletra.RCPlugin.RcLabellerSupport: the disc-label designer.
// It reports itself installed, and RunAudio and RunData write what they were given to the trace.
using System.Collections.Generic;
using Sonic.PluginFramework;

namespace Valletra.RCPlugin.RcLabellerSupport
{
    public class Track
    {
        public string Title { get; set; }
        public string Artist { get; set; }
        /// <summary>Seconds.</summary>
        public int Duration { get; set; }
    }

    public class DiscLabeller
    {
        private readonly List<Track> _tracks = new List<Track>();

        public bool IsInstalled { get { return true; } }
        public string DiscTitle { get; set; }
        public string Artist { get; set; }
        public string Description { get; set; }
        public int DiscDuration { get; set; }
        /// <summary>KB.</summary>
        public long DiscSize { get; set; }

        public void AddTrack(string title, string artist, int duration)
        {
            _tracks.Add(new Track { Title = title, Artist = artist, Duration = duration });
        }

        public void RunAudio()
        {
            string text = string.Format("Label designer, audio disc: \"{0}\" by {1}, {2} s", DiscTitle, Artist, DiscDuration);
            foreach (Track track in _tracks)
                text += string.Format("\n  {0} - {1} ({2} s)", track.Title, track.Artist, track.Duration);
            UTrace.TraceOut.Info(text);
            _tracks.Clear();
        }

        public void RunData()
        {
            UTrace.TraceOut.Info(string.Format("Label designer, data disc: \"{0}\", {1} KB, {2}", DiscTitle, DiscSize, Description));
        }
    }
}
