/*
 * Lowers terrain rendering cost at runtime. It periodically disables terrains outside the player
 * camera's view and raises heightmap pixel error on terrains far from the player, with both
 * intervals stretched on lower graphics quality. Toggles switch foliage, instancing, shadows,
 * culling and distance pixel error across all terrains, using the first terrain as the reference.
 * InitTerrainsPerformancesHandler must run first, since it fills the terrain list and the matching
 * list of centers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SpaceCraft
{

    public class TerrainPerformanceHandler : MonoBehaviour
    {

        /// <summary>
        /// Base heightmap pixel error. Near terrains get it as is, far ones a multiple of it.
        /// </summary>
        public int pixelError;
        public float frustrumUpdateInterval;
        public float pixelErrorUpdateInterval;
        public Camera playerCamera;

        public bool frustrumActivated;
        public bool pixelErrorUpdateActivated;
        public bool drawInstancedActivated;
        public bool visuDrawTreesAndFoliage;
        public ShadowCastingMode visuDhadowCastingMode;


        List<Terrain> allTerrains;
        PlayerMainController player;
        WindowsHandler windowsHandler;

        /// <summary>
        /// Holds the world center of allTerrains[i] at the same index i, computed once at init.
        /// </summary>
        List<Vector3> allTerrainsCenterPosition = new List<Vector3>();

        public void InitTerrainsPerformancesHandler()
        {
            allTerrains = new List<Terrain>(FindObjectsOfType<Terrain>());
            player = Managers.GetManager<PlayersManager>().GetActivePlayerController();
            windowsHandler = Managers.GetManager<WindowsHandler>();

            foreach (Terrain terra in allTerrains)
            {
                Bounds boun = new Bounds(terra.terrainData.bounds.center + terra.transform.position, terra.terrainData.bounds.size);
                allTerrainsCenterPosition.Add(boun.center);
            }


            // StartCoroutine runs each loop once before returning, so that first pass uses the
            // flags' inspector values. The flags are set to true only just after.
            StartCoroutine(UpdateFrustrum());
            StartCoroutine(UpdatePixelError());

            frustrumActivated = true;
            pixelErrorUpdateActivated = true;
            SetDrawTreesAndFoliage(false);
            SetShadowCastingMode(ShadowCastingMode.On);
        }

        public void ToogleAllPerfs()
        {
            ToggleFrustrum();
            ToggleDrawTreesAndFoliage();
            ToggleShadowCastingMode();
            TogglePixelOnFarAway();
        }

        // DRAW TERRAINS FOLIAGE
        public void ToggleDrawTreesAndFoliage()
        {
            if (!Application.isPlaying)
            {
                return;
            }

            // The first terrain's current value decides the new value for all; with no terrains in
            // the scene this index throws.
            SetDrawTreesAndFoliage(!allTerrains[0].drawTreesAndFoliage);
            visuDrawTreesAndFoliage = allTerrains[0].drawTreesAndFoliage;
        }
        void SetDrawTreesAndFoliage(bool _onOrOff)
        {
            foreach (Terrain terra in allTerrains)
            {
                terra.drawTreesAndFoliage = _onOrOff;
            }
        }



        // DRAW INSTANCE
        public void ToggleDrawInstanced()
        {
            if (!Application.isPlaying)
            {
                return;
            }

            SetDrawInstanced(!allTerrains[0].drawInstanced);
            drawInstancedActivated = allTerrains[0].drawInstanced;
        }
        void SetDrawInstanced(bool _onOrOff)
        {
            foreach (Terrain terra in allTerrains)
            {
                terra.drawInstanced = _onOrOff;
            }
        }

        // SHADOW CASTING
        public void ToggleShadowCastingMode()
        {
            if (!Application.isPlaying)
            {
                return;
            }

            // Alternates between On and TwoSided; any other current mode becomes On.
            ShadowCastingMode mode = allTerrains[0].shadowCastingMode == ShadowCastingMode.On ? ShadowCastingMode.TwoSided : ShadowCastingMode.On;
            SetShadowCastingMode(mode);
            visuDhadowCastingMode = allTerrains[0].shadowCastingMode;
        }
        void SetShadowCastingMode(ShadowCastingMode _shadowCastingMode)
        {
            foreach (Terrain terra in allTerrains)
            {
                terra.shadowCastingMode = _shadowCastingMode;
            }
        }



        // FRUSRTUM
        IEnumerator UpdateFrustrum()
        {
            while (true)
            {
                // A negative percent lengthens the wait on lower quality. At quality 1 the
                // interval becomes 2.2 times frustrumUpdateInterval, at quality 4 it stays equal,
                // and at quality 5 it becomes 0.6 times.
                float realConcernedUpdateEvery = Performances.ReduceFloatAccordingToLevel(frustrumUpdateInterval, -40);

                if (frustrumActivated)
                {
                    HideTerrainIfNotOnCam();
                }

                yield return new WaitForSeconds(realConcernedUpdateEvery);
            }
        }
        void ToggleFrustrum()
        {
            SetFrustrumState(!frustrumActivated);
        }
        /// <summary>
        /// Turning culling off re-enables every terrain, because the hiding pass stops running and
        /// would otherwise leave hidden ones off.
        /// </summary>
        public void SetFrustrumState(bool _onOrOff)
        {
            frustrumActivated = _onOrOff;
            if (!frustrumActivated)
            {// turn on all terrains
                foreach (Terrain terra in allTerrains)
                {
                    SetTerrainOnOff(terra, true);
                }
            }
        }
        void HideTerrainIfNotOnCam()
        {
            // While any UI window is open, the pass is skipped and terrains keep their last on or
            // off state.
            if (windowsHandler.GetHasUiOpen())
            {
                return;
            }
            foreach (Terrain terra in allTerrains)
            {
                // A terrain's transform sits at its corner, so half its size is added to get the
                // box center. The camera planes are recomputed for each terrain.
                Vector3 terraPosition = terra.gameObject.transform.position + terra.terrainData.size * 0.5f;
                Vector3 terraSize = terra.terrainData.size;
                Bounds terraBound = new Bounds(terraPosition, terraSize);
                bool isTerrainVisible = GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(playerCamera), terraBound);

                SetTerrainOnOff(terra, isTerrainVisible);
            }
        }

        void SetTerrainOnOff(Terrain _terrain, bool _onOrOff)
        {
            _terrain.enabled = _onOrOff;
        }



        // PIXEL ERROR 
        IEnumerator UpdatePixelError()
        {
            while (true)
            {
                float realConcernedUpdateEvery = Performances.ReduceFloatAccordingToLevel(pixelErrorUpdateInterval, -33);

                if (pixelErrorUpdateActivated)
                {
                    UpdatePixelOnFarAway();
                }

                yield return new WaitForSeconds(realConcernedUpdateEvery);
            }
        }
        public void TogglePixelOnFarAway()
        {
            if (!Application.isPlaying)
            {
                return;
            }

            // Turning this off restores the base pixel error on every terrain, since
            // UpdatePixelOnFarAway stops rewriting it.
            pixelErrorUpdateActivated = !pixelErrorUpdateActivated;

            if (!pixelErrorUpdateActivated)
            {// put all terrain on normal pixel error
                foreach (Terrain terra in allTerrains)
                {
                    terra.heightmapPixelError = pixelError;
                }
            }
        }
        /// <summary>
        /// Terrains whose center is more than 1000 units from the player get pixelError times 1.5,
        /// scaled by quality. That multiplier is 2.4 at quality 1, 1.5 at quality 4 and 1.2 at
        /// quality 5.
        /// </summary>
        void UpdatePixelOnFarAway()
        {
            int distFromPlayerBeforeTakingDegradatedPixelError = 1000;
            float minimumErrorToPutToTerrain = 1.5f;
            minimumErrorToPutToTerrain = Performances.ReduceFloatAccordingToLevel(minimumErrorToPutToTerrain, -20);

            for (int i = 0; i < allTerrains.Count; i++)
            {
                Terrain terra = allTerrains[i];
                if (Vector3.Distance(allTerrainsCenterPosition[i], player.gameObject.transform.position) > distFromPlayerBeforeTakingDegradatedPixelError)
                {
                    terra.heightmapPixelError = pixelError * minimumErrorToPutToTerrain;
                }
                else
                {
                    terra.heightmapPixelError = pixelError;
                }
            }
        }

    }
}
