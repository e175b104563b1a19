using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace SpaceCraft.Host
{
    /// <summary>
    /// What the stand-in's screen shows besides the UI's texts: the light and fog the environment sets, the sounds
    /// playing and the last one each source played once; and where an object stands, for `where`.
    /// </summary>
    public static class Observation
    {
        public static IEnumerable<string> Texts()
        {
            EnvironmentUpdater environment = Object.FindObjectOfType<EnvironmentUpdater>();
            if (environment != null)
            {
                yield return "Environment: light " + Number(environment.mainLight.intensity) + ", fog " + Number(RenderSettings.fogStartDistance) + " to " + Number(RenderSettings.fogEndDistance);
            }
            foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
            {
                if (source.isPlaying && source.clip != null) { yield return "Playing " + source.gameObject.name + ": " + source.clip.name; }
                if (source.GetLastOneShot() != null) { yield return "Played " + source.gameObject.name + ": " + source.GetLastOneShot().name; }
            }
        }

        /// <summary>"NAME at X,Y,Z, D m from the player" for the object that `aim NAME` would aim at, else null.</summary>
        public static string Where(string _name)
        {
            GameObject found = GameHost.FindTarget(_name);
            if (found == null) { return null; }
            Vector3 at = found.transform.position;
            PlayerMainController player = Object.FindObjectOfType<PlayerMainController>();
            string distance = player == null ? "" : ", " + Number(Vector3.Distance(at, player.transform.position)) + " m from the player";
            return _name + " at " + Number(at.x) + "," + Number(at.y) + "," + Number(at.z) + distance;
        }

        private static string Number(float _value)
        {
            return _value.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }
}
