using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace SpaceCraft
{

    /// <summary>
    /// Coroutine-driven colouring of terrain layers: a number of layers fill naturally with
    /// terraformation, and each moss rocket found in the world adds one more layer target.
    /// </summary>
    public class TerrainMossUpdater : MonoBehaviour
    {
        [Tooltip(" Moss layers will be updated every x second")]
        public float updateEvery = 5f;

        public TerrainVisualsHandler terrainVisualsHandler;
        public TerraformStage startMossTerraStage;
        public TerraformStage endMossTerraStage;
        public GroupData rocketMossGroup;

        public List<TerrainLayer> layersToMoss;
        public List<Color> mossPotentialColors;
        [Tooltip("Moss will grow in X minutes after a rocket is sent")]
        public float mossTimeToGrowAfterRocket;
        [Tooltip("This num of layers will be covered organicly, others will need moss rockets")]
        public int naturalMossLayersCount;
        /// <summary>
        /// Recounted only when the total item count changes, so it can lag if one object replaces
        /// another.
        /// </summary>
        int mossRocketsSend;
        float previousWorldObjectCountKnown;
        WorldUnitsHandler worldUnitsHandler;

        public void StartMossUpdating()
        {
            worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
            StartCoroutine(UpdateMoss());
        }
        /// <summary>
        /// Loops forever; the only exit is StopAllCoroutines once every layer in layersToMoss has
        /// reached 100.
        /// </summary>
        IEnumerator UpdateMoss()
        {
            while (true)
            {
                // Negative percent lengthens the interval on low quality, e.g. 5s at quality 1
                // (level 3) becomes 5 - 5*-30*3/100 = 9.5s.
                float realUpdateEvery = Performances.ReduceFloatAccordingToLevel(updateEvery, -30);

                if (worldUnitsHandler.IsWorldValuesAreBetweenStages(startMossTerraStage, null))
                {
                    // we check if rocket moss group object are here to influence the mooss num of layers
                    UpdateMossRocketsSendNumber();
                    // this is the num of terrains that need to be mossed
                    int numberOfTargetLayer = naturalMossLayersCount + mossRocketsSend;
                    // num of terrain alreadymossed, useful for info and control
                    int actualNumberOfLayerMossed = GetNumberOfLayerAtMax();
                    // The current pass still finishes after StopAllCoroutines; the coroutine ends
                    // at the next yield.
                    if (actualNumberOfLayerMossed >= layersToMoss.Count)
                    {
                        // all layer have mossed :o nice
                        StopAllCoroutines();
                    }

                    // Only one layer is advanced per tick: the one already in progress, otherwise
                    // a fresh one at 0.
                    if (actualNumberOfLayerMossed < numberOfTargetLayer)
                    {
                        // let s get the datalayer alredy in process (if none get a random one)
                        TerrainLayerData data = GetLayerDataNotAZeroAOrHundred();
                        // A layer between 0 and 100 is always resumed first, so at most one layer
                        // is partly mossed at a time.
                        TerrainLayerData randomDatalayer = data != null ? data : GetRandomLayerToMossLayerData();

                        // now we have the data layer let s update the color to avoif all being the same
                        int newLayerBeingMossed = 0;
                        if (randomDatalayer != null)
                        {
                            if (data == null)
                            {
                                randomDatalayer.SetColorBase(mossPotentialColors[Random.Range(0, mossPotentialColors.Count)]);
                                // Marks a freshly started layer so the band below is computed for
                                // the next slot rather than the last finished one.
                                newLayerBeingMossed++;
                            }

                            // lets update mos for this layer accordingly to time /worldUnit
                            float lerpFactor = 0;
                            // Layers within the natural count track the world value; ones beyond
                            // it grow over time once rockets allow them.
                            if (actualNumberOfLayerMossed < naturalMossLayersCount)
                            {
                                // this will range between the terraValue from where the stage start geting active and full terraValue
                                float minWorldValueForMossStartInAbsoluteTerms = startMossTerraStage.GetStageStartValue();
                                // this the absoluteRange we want to moss for this layer
                                float wordlValueTerraformationRangeInAbsoluteTerms = endMossTerraStage.GetStageStartValue() - minWorldValueForMossStartInAbsoluteTerms;
                                // this will be used to see in which precent of absoluteRange we want to moss we currently are
                                float worldValueTerraformationRangeInRelativeTerms = wordlValueTerraformationRangeInAbsoluteTerms / naturalMossLayersCount;
                                // this is ti get the current worldvalue
                                float currentWorldUnitvalue = worldUnitsHandler.GetUnit(endMossTerraStage.GetWorldUnitType()).GetValue();
                                // get border values so we gan now in wich 100/xx layersCount part of value we currently are
                                float worldValueLayerBorderStart = (minWorldValueForMossStartInAbsoluteTerms + (worldValueTerraformationRangeInRelativeTerms * (actualNumberOfLayerMossed + newLayerBeingMossed)));
                                // Each natural layer owns an equal slice of the stage range, e.g.
                                // start 100, end 400, 3 layers: slice 100, so with 1 layer done
                                // the band is 200 to 300 and a value of 250 gives 50.
                                float nextWorldValueLayerBorderStart = (minWorldValueForMossStartInAbsoluteTerms + (worldValueTerraformationRangeInRelativeTerms * (actualNumberOfLayerMossed + 1 + newLayerBeingMossed)));
                                // get in which we are of the layer moss range
                                lerpFactor = Mathf.InverseLerp(worldValueLayerBorderStart, nextWorldValueLayerBorderStart, currentWorldUnitvalue) * 100;
                            }
                            else
                            {
                                // this is layer that wont evolve with natural progresion, we ll add percent ever updateEvery seconds
                                lerpFactor = randomDatalayer.GetColorBaseLerp() + (100 / (mossTimeToGrowAfterRocket * 60 / updateEvery));
                            }


                            // The +1 keeps a started layer above 0 so it is picked up again as in
                            // progress; values can exceed 100, which still counts as done.
                            int lerpFactorIntegerUpToHundred = 1 + Mathf.RoundToInt(lerpFactor);
                            randomDatalayer.SetColorBaseLerp(lerpFactorIntegerUpToHundred);
                            randomDatalayer.UpdateLayerColor();
                        }
                    }
                }

                yield return new WaitForSeconds(realUpdateEvery);
            }
        }

        /// <summary>
        /// Returns the first partly mossed layer in dictionary order.
        /// </summary>
        TerrainLayerData GetLayerDataNotAZeroAOrHundred()
        {
            foreach (TerrainLayerData data in terrainVisualsHandler.GetTerrainLayersData())
            {
                if (data.GetColorBaseLerp() > 0 && data.GetColorBaseLerp() < 100)
                {
                    return data;
                }
            }

            return null;
        }

        int GetNumberOfLayerAtMax()
        {
            int layersAtMaxCount = 0;
            foreach (TerrainLayerData data in terrainVisualsHandler.GetTerrainLayersData())
            {
                if (data.GetColorBaseLerp() >= 100)
                {
                    layersAtMaxCount++;
                }
            }

            return layersAtMaxCount;
        }

        /// <summary>
        /// Tries up to 200 random picks for an untouched layer; returns null if none is found, and
        /// that tick then does nothing.
        /// </summary>
        TerrainLayerData GetRandomLayerToMossLayerData()
        {
            int avoidInfiniteLoop = 200;
            List<TerrainLayerData> datas = terrainVisualsHandler.GetTerrainLayersData();
            for (int i = 0; i < avoidInfiniteLoop; i++)
            {
                TerrainLayer randomLayer = layersToMoss[Random.Range(0, layersToMoss.Count)];
                foreach (TerrainLayerData data in datas)
                {
                    // Matches by name because the data is keyed by layer name, not by asset
                    // reference.
                    if (data.GetName() == randomLayer.name && data.GetColorBaseLerp() == 0)
                    {
                        return data;
                    }
                }
            }
            return null;
        }

        void UpdateMossRocketsSendNumber()
        {
            List<WorldObject> scannedWorldObjects = WorldObjectsHandler.GetItemsWorldObjects();
            Group rocketMossGr = GroupsHandler.GetGroupViaId(rocketMossGroup.id);

            // known new world objects since last check
            if (scannedWorldObjects.Count != previousWorldObjectCountKnown)
            {
                mossRocketsSend = 0;
                foreach (WorldObject wo in scannedWorldObjects)
                {
                    if (wo.GetGroup() == rocketMossGr)
                    {
                        mossRocketsSend++;
                    }

                }
                previousWorldObjectCountKnown = scannedWorldObjects.Count;
            }
        }
    }
}
