namespace SpaceCraft
{
    using System.Reflection;
    using UnityEngine;
    using UnityEngine.Networking;
    public static class Metrics
    {
        /// <summary>
        /// Gathers a snapshot of play data into MetricsData, then sends it as one GET query string.
        /// </summary>
        public static void CallPlayerMetrics()
        {
            MetricsData.uId = SystemInfo.deviceUniqueIdentifier;
            // Minutes since startup, e.g. Time.time 150 gives "2.5".
            MetricsData.timePlayed = (Time.time / 60).ToString();
            MetricsData.v = Application.version;
            MetricsData.quality = QualitySettings.GetQualityLevel();
            MetricsData.playerPos = Managers.GetManager<PlayersManager>().GetActivePlayerController().gameObject.transform.position.ToString();
            MetricsData.constructions = WorldObjectsHandler.GetConstructedWorldObjects().Count;
            MetricsData.crafts = CraftManager.GetTotalCraftedObjects();

            MakeCall(baseUrl + GetStringWithAllMetricsData());
        }

        // Uses reflection to get all the properties in the class and return them as a string
        public static string GetStringWithAllMetricsData()
        {
            PropertyInfo[] _props = typeof(MetricsData).GetProperties();
            string _url = "";
            // Build URL string to send
            foreach (PropertyInfo _prop in _props)
            {
                if(_prop.GetValue(null, null) == null)
                {
                    continue;
                }
                _url += "&" + _prop.Name + "=" + _prop.GetValue(null, null).ToString();
            }
            return _url;
        }

        /// <summary>
        /// The request is fired without waiting for or checking the response.
        /// </summary>
        private static void MakeCall(string _url)
        {
            bool test = true;
            // Metrics are not sent from the editor while testing
            if (disableMetrics || (Application.isEditor && test))
            {
                if (Application.isEditor) { Debug.Log("Metrics are disabled"); }
                return;
            }
            if (Application.isEditor && !test)
            {
                Debug.Log("Metrics CALL + " + _url);
            }
            UnityWebRequest.Get(_url).SendWebRequest();
        }

        // DEV section to set up development related data.
        private static string baseUrl = "https://www.studio.example/metrics/";
        private static bool disableMetrics = false; // Used for disabling sending requests - used to debug TRUE OFFLINE
    }

    // Class that holds all the data to be sent to the metrics server
    public static class MetricsData
    {
        // PUBLIC ATTRIBUTES USED PER PROJECT
        public static string project { get; set; } = "PlanetCrafterAlpha2";
        public static string uId { get; set; }
        public static string timePlayed { get; set; }
        public static string v { get; set; }
        public static int constructions { get; set; } = 0;
        public static int crafts { get; set; } = 0;
        public static int quality { get; set; }
        public static string playerPos { get; set; }
    }
}
