// Stand-in for the GOG Galaxy SDK (Galaxy.Api): no Galaxy client runs here, so asking for a service throws, as the
// SDK does before it is initialised; the call says so on the console.
using System;

namespace Galaxy.Api
{
    /// <summary>Achievements and statistics of the signed-in user.</summary>
    public interface IStats
    {
        void SetAchievement(string _name);

        void StoreStatsAndAchievements();
    }

    public static class GalaxyInstance
    {
        /// <summary>The errors that the SDK's calls throw.</summary>
        public class Error : Exception
        {
            public Error(string _message)
                : base(_message)
            {
            }
        }

        /// <summary>Thrown when a call comes before the SDK is initialised.</summary>
        public class InvalidStateError : Error
        {
            public InvalidStateError(string _message)
                : base(_message)
            {
            }
        }

        /// <summary>Throws InvalidStateError: no Galaxy client runs here.</summary>
        public static IStats Stats()
        {
            UnityEngine.Debug.Log("GalaxyInstance.Stats: no GOG Galaxy client runs here");
            throw new InvalidStateError("Galaxy Peer is not initialized: no GOG Galaxy client runs here");
        }
    }
}
