/*
 * Starts every meteo event in the list at once, in list order, through the MeteoHandler manager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class TrailerAsteroid : MonoBehaviour
    {
        public List<MeteoEventData> meteoEvents;

        public void LaunchTrailerEvents()
        {
            foreach (MeteoEventData meteoEvent in meteoEvents)
            {
                Managers.GetManager<MeteoHandler>().LaunchSpecificMeteoEvent(meteoEvent);
            }
        }
    }
}
